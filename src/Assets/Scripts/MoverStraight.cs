/*
 * Moves the object one axis at a time around a rectangle whose corners come from minX, maxX, minY
 * and maxY. Each physics step it first moves one unit per second along every axis not frozen by
 * noX or noY. It then checks whether it is within 0.1 of a corner and, if so, turns onto the next
 * edge. Taken together, the turns trace the edges clockwise.
 */
using UnityEngine;

public class MoverStraight : MonoBehaviour {

    public bool movingRight;
    public bool movingUp;

    public bool noX;
    public bool noY;

    public float minX;
    public float minY;
    public float maxX;
	public float maxY;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

    void FixedUpdate()
    {
        if (movingRight == true && noX == false)
        {
            transform.Translate(new Vector3(Time.deltaTime, 0f));
        }
        if (movingRight == false && noX == false)
        {
            transform.Translate(new Vector3(-Time.deltaTime, 0f));
        }

        if (movingUp == true && noY == false)
        {
            transform.Translate(new Vector3(0f, Time.deltaTime));
        }
        if (movingUp == false && noY == false)
        {
            transform.Translate(new Vector3(0f, -Time.deltaTime));
        }

        // At the top-left corner it heads right and freezes y. The corner checks run in this
        // order, so at a point that falls inside two corner windows the later check wins.
        if (minX - .1f < transform.position.x && minX + .1f > transform.position.x && maxY - .1f < transform.position.y && maxY + .1f > transform.position.y)
        {
            movingRight = true;
            noX = false;
            noY = true;
        }
        // At the bottom-left corner it heads up and freezes x.
        if (minY - .1f < transform.position.y && minY + .1f > transform.position.y && minX - .1f < transform.position.x && minX + .1f > transform.position.x)
        {
            movingUp = true;
            noY = false;
            noX = true;
        }

        // At the bottom-right corner it heads left and freezes y. With Unity's default 0.02 s
        // fixed step each move is 0.02, so the object spends several steps inside a 0.2-wide
        // corner window.
        if (maxX - .1f < transform.position.x && maxX + .1f > transform.position.x && minY - .1f < transform.position.y && minY + .1f > transform.position.y)
        {
            movingRight = false;
            noX = false;
            noY = true;
        }
        // At the top-right corner it heads down and freezes x.
        if (maxY - .1f < transform.position.y && maxY + .1f > transform.position.y && maxX - .1f < transform.position.x && maxX + .1f > transform.position.x)
        {
            movingUp = false;
            noY = false;
            noX = true;
        }
    }
}
