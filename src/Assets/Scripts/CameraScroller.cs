/*
 * Raises this object in small upward steps until it is level with or above the player, and never
 * moves it down.
 */
using UnityEngine;

public class CameraScroller : MonoBehaviour
{

    public GameObject player;
    public Transform cameraTrans;

    
    // Use this for initialization
    void Start()
    {
        cameraTrans = GetComponent<Transform>();
    }


    private void FixedUpdate()
    {

        // The loop finishes within a single physics step, so the camera jumps to the player's
        // height.
        while (player.transform.position.y > cameraTrans.position.y)
        {
            transform.Translate(new Vector3(0f, Time.deltaTime));
        }
    }

    private void Update()
    {

    }

}
