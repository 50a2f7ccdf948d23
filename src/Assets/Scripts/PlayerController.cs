/*
 * Drives the player character. Update latches jump presses and damps horizontal velocity.
 * FixedUpdate first shows a three-second thought bubble with controls locked, then handles ladder
 * climbing, single and double jumps, walking, and riding a PlatformMover or CircularMover
 * underfoot. Collision and trigger callbacks set the shared flags FixedUpdate reads: isGrounded,
 * onLadder, launched and the two follow flags. They also knock the player back from "BumperHazard"
 * objects, destroy it on hazards or the camera trigger, and load scenes by build index.
 * changeState and changeDirection keep the animator state and the facing in step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour {

    int nothing;
    public float thoughtTimer;

    public int currentSceneIndex;

    public float hitForceX;
    public float hitForceY;

    public bool onLadder;
    public bool lowGrav;
    bool followMover;
    bool followCircle;
    bool isGrounded;
    bool hasDoubleJumped;
    bool doubleJump;
    bool launched;
    bool jumpPressed;
    public bool moveControlsLocked;

    public float walkSpeed;
    public float jumpForce;
    public float decel;
    public float timer;

    public PlatformMover platformMover;

    public CircularMover circularMover;

    public GameObject thought;

    public bool thinking;

    private bool isPlayingWalk = false;
    // States for animation flow
    private const int  STATE_IDLE = 0,
                        STATE_WALK = 1,
                        STATE_JUMP = 2,
    STATE_CLIMB = 3;

    // Current state
    private string currentDirection;
    private int currentAnimation = STATE_IDLE;

    private Vector3 newPos;

    Animator animator;


    // Use this for initialization
    void Start()
    {
        // Facing starts per scene, and double jump exists only in the clouds scene. In any scene
        // not named here currentDirection starts null, so the first arrow press always turns the
        // player 180 degrees.
        if (SceneManager.GetActiveScene().name == "GGJ2018_building")
        {
            currentDirection = "right";
        }

        if (SceneManager.GetActiveScene().name == "GGJ2018_clouds")
        {
            doubleJump = true;
            currentDirection = "left";
        }
        else
        {
            doubleJump = false;
        }

        if (SceneManager.GetActiveScene().name == "GGJ2018_space")
        {
            currentDirection = "right";
        }

        currentSceneIndex = SceneManager.GetActiveScene().buildIndex;

        animator = GetComponent<Animator>();

        moveControlsLocked = true;
        thinking = true;

        thoughtTimer = 0;
    }

    void FixedUpdate()
    {
        // thoughtTimer is 0 only on the first physics step, so the bubble is shown once. Once the
        // timer reaches 3 seconds, thinking ends and the bubble is destroyed; with a 0.02 s step
        // that takes about 150 steps.
        if (thoughtTimer == 0)
        {
            thought.SetActive(true);
        }
        if (thoughtTimer < 3)
        {
            thoughtTimer += Time.deltaTime;
        }
        else
        {
            thinking = false;
            moveControlsLocked = false;
            Destroy(thought);
        }

        // The lock is rebuilt every step from launched and thinking, overriding the assignments
        // above. A bumper launch therefore keeps controls off until something clears launched.
        if (launched == true || thinking == true)
        {
            moveControlsLocked = true;
        }
        else
        {
            moveControlsLocked = false;
        }

        if (onLadder == true)
        {
            // On a ladder a launch times out by itself: after 0.5 s of accumulated steps, launched
            // and the lock are cleared even without landing.
            if (launched == true)
            {
                timer += Time.deltaTime;
            }
            if (timer >= .5)
            {
                moveControlsLocked = false;
                launched = false;
                timer = 0;
            }

            // Climbing moves the transform directly. With neither arrow held, Y is frozen so
            // gravity doesn't pull the player down; OnTriggerExit2D puts back rotation-only
            // freezing.
            if (Input.GetKey(KeyCode.UpArrow))
            {
                transform.Translate(Vector3.up * walkSpeed * Time.deltaTime);
            }
            else if (Input.GetKey(KeyCode.DownArrow))
            {
                transform.Translate(Vector3.down * walkSpeed * Time.deltaTime);
            }
            else
            {
                GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
            }
        }
        else if (jumpPressed)
        {
            if (moveControlsLocked == false)
            {
                // The ground jump is tried first. The air jump needs doubleJump and is allowed
                // once, until being grounded resets hasDoubleJumped; both set vertical velocity to
                // jumpForce and keep horizontal velocity.
                if (isGrounded == true && onLadder == false)
                {
                    changeState(STATE_JUMP);
                    GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jumpForce);
                    isGrounded = false;
                }


                else if (doubleJump == true && hasDoubleJumped == false && onLadder == false)
                {
                    changeState(STATE_JUMP);
                    GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jumpForce);
                    hasDoubleJumped = true;
                }


            }
        }
        // Cleared every step whether used or not, so a press made while locked or already spent is
        // dropped rather than carried to a later step.
        jumpPressed = false;

        if (Input.GetKey(KeyCode.RightArrow) && !moveControlsLocked)
        {
            if (isGrounded == true)
            {
                changeState(STATE_WALK);
            }

            changeDirection("right");
            // Translate works in local space, and changeDirection turns the player 180 degrees
            // around Y, which mirrors local x. Moving along local left therefore goes the way the
            // player now faces, for either arrow.
            transform.Translate(Vector3.left * walkSpeed * Time.deltaTime);

        }
        else if (Input.GetKey(KeyCode.LeftArrow) && !moveControlsLocked)
        {
            if (isGrounded == true)
            {
                changeState(STATE_WALK);
            }

            changeDirection("left");
            transform.Translate(Vector3.left * walkSpeed * Time.deltaTime);

        }
        else
        {
            if (isGrounded == true)
            {
                changeState(STATE_IDLE);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Being grounded re-arms the double jump and ends a launch. isGrounded itself is cleared
        // only when a ground jump is made.
        if (isGrounded == true)
        {
            hasDoubleJumped = false;
            launched = false;
        }

        if (followMover == true)
        {
            // Riding moves a fixed 1 unit per second on each axis the platform uses, and noX or
            // noY skips an axis. The paired conditions pick opposite local x signs for the two
            // facings because turning mirrors local x; for example, a platform moving right with
            // the player facing right gives -deltaTime.
            if (platformMover.movingRight && platformMover.noX == false && currentDirection == "left" || !platformMover.movingRight && platformMover.noX == false && currentDirection == "right")
            {
                transform.Translate(new Vector3(Time.deltaTime, 0f));
            }
            if (!platformMover.movingRight && platformMover.noX == false && currentDirection == "left" || platformMover.movingRight && platformMover.noX == false && currentDirection == "right")
            {
                transform.Translate(new Vector3(-Time.deltaTime, 0f));
            }

            if (platformMover.movingUp && platformMover.noY == false)
            {
                transform.Translate(new Vector3(0f, Time.deltaTime));
            }
            if (!platformMover.movingUp && platformMover.noY == false)
            {
                transform.Translate(new Vector3(0f, -Time.deltaTime));
            }
        }
        else if (followCircle == true)
        {
            // Circle riding copies the mover's per-frame displacement, negating x when facing
            // right for the same mirrored-axis reason.
            if(currentDirection == "left")
            {
                transform.Translate(circularMover.trans);
            }
            if (currentDirection == "right")
            {
                transform.Translate(new Vector3(-circularMover.trans.x, circularMover.trans.y));
            }
        }

        // isPlayingWalk records whether animator layer 0 is currently in the "k Walking" state.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("k Walking"))
        {
            isPlayingWalk = true;
        }
        else
        {
            isPlayingWalk = false;
        }
    }

    void Update()
    {
        // GetKeyDown is true only in the frame of the press, and FixedUpdate may not run in that
        // frame, so the press is latched here for the next physics step.
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Space))
        {
            jumpPressed = true;
        }
        // When grounded, or on a ladder once a launch has timed out, any horizontal drift zeroes
        // the whole velocity. Otherwise x decays toward zero by decel per second; x = 5, decel =
        // 10 and deltaTime = 0.02 give 4.8 next frame.
        if (GetComponent<Rigidbody2D>().velocity.x != 0 && (isGrounded == true || (onLadder == true && timer >= .5)))
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
        else if (GetComponent<Rigidbody2D>().velocity.x > 0)
        {
            GetComponent<Rigidbody2D>().velocity -= new Vector2(Time.deltaTime * decel, 0);
        }
        else if (GetComponent<Rigidbody2D>().velocity.x < 0)
        {
            GetComponent<Rigidbody2D>().velocity += new Vector2(Time.deltaTime * decel, 0);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Platform" || collision.gameObject.tag == "Mover" || collision.gameObject.tag == "CircleMover" || collision.gameObject.tag == "Goal")
        {
            isGrounded = true;
            changeState(STATE_IDLE);
        }

        if (collision.gameObject.tag == "StaticHazard")
        {
            Destroy(gameObject);
        }

        // A mover is ridden only when its centre is below the player's. Any other collision,
        // including a side hit on a mover, clears both follow flags.
        if (collision.gameObject.tag == "Mover" && collision.transform.position.y < transform.position.y)
        {
            platformMover = collision.gameObject.GetComponent<PlatformMover>();
            followMover = true;
        }
        else if (collision.gameObject.tag == "CircleMover" && collision.transform.position.y < transform.position.y)
        {
            circularMover = collision.gameObject.GetComponent<CircularMover>();
            followCircle = true;
        }
        else
        {
            followMover = false;
            followCircle = false;
        }
        

        if (collision.gameObject.tag == "BumperHazard")
        {
            // Knockback pushes away from the bumper along x, with upward hitForceY. launched
            // blocks repeat hits until landing or the ladder timeout, and an exactly equal x gives
            // no push.
            if (collision.transform.position.x > transform.position.x && !launched)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-hitForceX, hitForceY);
                launched = true;
            }
            else if (collision.transform.position.x < transform.position.x && !launched)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(hitForceX, hitForceY);
                launched = true;
            }
        }

        if (collision.gameObject.tag == "Goal")
        {
            SceneManager.LoadScene(4);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Mover" || collision.gameObject.tag == "CircleMover")
        {
            followMover = false;
            followCircle = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ladder")
        {
            onLadder = true;
        }
        if (collision.gameObject.tag == "MainCamera")
        {
            Destroy(gameObject);
        }
        if (collision.gameObject.tag == "Door")
        {
            // Door loads the build index after the one recorded in Start, for example from 2 to 3.
            // Goal, egg and secret door load fixed indexes instead.
            SceneManager.LoadScene(currentSceneIndex + 1);
        }
        if (collision.gameObject.tag == "Egg")
        {
            SceneManager.LoadScene(5);
        }
        if (collision.gameObject.tag == "SecretDoor")
        {
            SceneManager.LoadScene(3);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ladder")
        {
            onLadder = false;
            // Leaving a ladder drops the Y freeze set while idling on it and keeps only rotation
            // frozen.
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        }
    }

    /**
	 * Change if player's state differ from its current
	 */

    void changeState(int state)
    {
        // Equality test
        if (currentAnimation == state)
        {
            return;
        }

        // The animator integer "state" receives the constant's value. A value matching no case is
        // not sent but is still stored as currentAnimation.
        switch (state)
        {
            case STATE_WALK:
                animator.SetInteger("state", STATE_WALK);
                break;
            case STATE_JUMP:
                animator.SetInteger("state", STATE_JUMP);
                break;
            case STATE_IDLE:
                animator.SetInteger("state", STATE_IDLE);
                break;
            case STATE_CLIMB:
                animator.SetInteger("state", STATE_CLIMB);
                break;
        }

        currentAnimation = state;
    }

    void changeDirection(string direction)
    {
        // Only a real change of facing rotates the player, so held arrows don't spin it. Any
        // string other than "right" or "left" does nothing.
        if (currentDirection != direction)
        {
            if (direction == "right")
            {
                transform.Rotate(0, 180, 0);
                currentDirection = "right";
            }
            else if (direction == "left")
            {
                transform.Rotate(0, -180, 0);
                currentDirection = "left";
            }
        }
    }
}
