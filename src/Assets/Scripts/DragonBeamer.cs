using UnityEngine;

public class DragonBeamer : MonoBehaviour {

    public float timer;

    public GameObject beam;


	// Use this for initialization
	void Start ()
    {
        timer = 0;
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (timer < 8)
        {
            timer += Time.deltaTime;
        }

        if(timer >= 8)
        {
            Instantiate(beam, GetComponent<Transform>(), true);
            timer = 0;
        }
    }
}
