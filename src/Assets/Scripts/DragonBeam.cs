using UnityEngine;

public class DragonBeam : MonoBehaviour {

    


    // Use this for initialization
    void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(gameObject.GetComponentInParent<DragonBeamer>().timer >= 3)
        {
            Destroy(gameObject);
        }
	}

    
}
