/*
 * Replaces the door's sprite at start with the one for the language stored on the
 * LanguageController object, so its text matches the chosen language.
 */
using UnityEngine;

public class DoorChanger : MonoBehaviour {

    public Sprite english, spanish, german, russian;

	// Use this for initialization
	void Start ()
    {
		// The controller is looked up by name again in each branch. Matching is exact and
		// case-sensitive, and any other value keeps the sprite assigned in the editor.
		if (GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language == "english")
        {
            GetComponent<SpriteRenderer>().sprite = english;
        }
        else if (GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language == "spanish")
        {
            GetComponent<SpriteRenderer>().sprite = spanish;
        }
        else if (GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language == "german")
        {
            GetComponent<SpriteRenderer>().sprite = german;
        }
        else if (GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language == "russian")
        {
            GetComponent<SpriteRenderer>().sprite = russian;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
