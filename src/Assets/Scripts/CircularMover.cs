/*
 * Moves the object around a circle of the given radius centred on (originX, originY), advancing
 * angle by speed radians per second, so the default π/3 makes a full turn in 6 seconds.
 */
using UnityEngine;

public class CircularMover : MonoBehaviour {

    public float speed = Mathf.PI / 3;
    public float radius = 2.87f;
    public bool clockwise;
    public float angle;
    public float originX;
    public float originY;
    Vector3 newPos;

    public Vector3 trans;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update ()
    {
        if (clockwise == true)
        {
            angle -= speed * Time.deltaTime;
        }
        else if (clockwise == false)
        {
            angle += speed * Time.deltaTime;
        }
        newPos = new Vector3(Mathf.Cos(angle) * radius + originX, Mathf.Sin(angle) * radius + originY, 0f);
        // trans keeps this frame's displacement so that PlayerController can copy it to ride
        // along.
        trans = newPos - transform.position;
        transform.Translate(trans);
    }



}
