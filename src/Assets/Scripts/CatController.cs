/*
 * Turns a resting cat into a one-shot pounce hazard. Each frame it raycasts along aimer, and when
 * the first hit is the Player within triggerDist it turns on physics, swaps to the jump sprite,
 * plays its audio, pushes by jumpForce and retags itself "BumperHazard", which PlayerController
 * answers with knockback. Half a second later Jumped marks it spent, and its next collision
 * switches its collider off.
 */
using UnityEngine;

public class CatController : MonoBehaviour {

    RaycastHit2D hit;

    public Vector2 aimer;
    public Vector2 jumpForce;

    public float triggerDist;

    public Sprite catJump;

    public AudioClip meow;

    bool jumped;


	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update ()
    {
        hit = Physics2D.Raycast(transform.position, aimer);

        // The IsInvoking check stops a second pounce during the 0.5 s before jumped becomes true.
        if (hit.collider != null && hit.collider.gameObject.tag == "Player" && jumped == false && !IsInvoking("Jumped") && hit.distance <= triggerDist)
        {
            tag = "BumperHazard";
            GetComponent<Rigidbody2D>().simulated = true;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 43.758f));
            GetComponent<SpriteRenderer>().sprite = catJump;
            GetComponent<AudioSource>().Play();
            GetComponent<Rigidbody2D>().AddForce(jumpForce);
            Invoke("Jumped", 0.5f);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (jumped == true)
        {
            if (GetComponent<PolygonCollider2D>() != null)
            {
                GetComponent<PolygonCollider2D>().enabled = false;
            }
            else
            {
                GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    private void Jumped()
    {
        jumped = true;
    }
}
