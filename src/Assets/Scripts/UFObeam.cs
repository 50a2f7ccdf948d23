using UnityEngine;

public class UFObeam : MonoBehaviour {
    


    // Use this for initialization
    void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(gameObject.GetComponentInParent<UFObeamer>().timer >= 3)
        {
            Destroy(gameObject);
        }
	}

    
}
