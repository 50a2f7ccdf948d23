/*
 * Moves a platform at one unit per second on each axis between its min and max bounds, reversing
 * at each bound. Both axes move together when both ranges are non-empty.
 */
using UnityEngine;

public class PlatformMover : MonoBehaviour {

    public bool movingRight;
    public bool movingUp;

    public bool noY;
    public bool noX;

    public float minX;
    public float maxX;

    public float minY;
    public float maxY;

	// Use this for initialization
	void Start () {
		// An axis whose min equals its max is frozen. These flags are recomputed here, so any noX
		// or noY values set in the editor are overwritten.
		if (minX == maxX)
        {
            noX = true;
        }
        else
        {
            noX = false;
        }
		if (minY == maxY)
        {
            noY = true;
        }
        else
        {
            noY = false;
        }
	}
	
	void FixedUpdate ()
    {
		if (movingRight && !noX)
        {
            transform.Translate(new Vector3(Time.deltaTime, 0f));
        }
        if (!movingRight && !noX)
        {
            transform.Translate(new Vector3(-Time.deltaTime, 0f));
        }

        if (movingUp && !noY)
        {
            transform.Translate(new Vector3(0f, Time.deltaTime));
        }
        if (!movingUp && !noY)
        {
            transform.Translate(new Vector3(0f, -Time.deltaTime));
        }

		// Direction flips only within 0.1 of a bound. For example, with minX 0 and maxX 4 the
		// platform turns back between x 3.9 and 4.1, then heads right again near 0.
		if (minX - .1f < transform.position.x && minX + .1f > transform.position.x)
        {
			movingRight = true;
        }
		if (minY - .1f < transform.position.y && minY + .1f > transform.position.y)
        {
			movingUp = true;
        }

		// The max checks run after the min checks, so when both windows contain the position, the
		// leftward or downward direction wins.
		if (maxX - .1f < transform.position.x && maxX + .1f > transform.position.x)
        {
			movingRight = false;
        }
		if (maxY - .1f < transform.position.y && maxY + .1f > transform.position.y)
        {
			movingUp = false;
        }
	}
}
