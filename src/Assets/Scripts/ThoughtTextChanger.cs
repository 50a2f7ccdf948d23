/*
 * Sets the attached UI Text at start to a thought line in the language stored on the
 * LanguageController object.
 */
using UnityEngine;

public class ThoughtTextChanger : MonoBehaviour {

    string language;

	// Use this for initialization
	void Start ()
    {
        language = GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language;

        // Only the four exact lowercase names match. Any other value leaves the editor text
        // unchanged, and the text is not refreshed if the language changes later.
        if (language == "english")
        {
            GetComponent<UnityEngine.UI.Text>().text = "I need to get this message to the broadcast room";
        }
        else if (language == "spanish")
        {
            GetComponent<UnityEngine.UI.Text>().text = "Necesito llevar este mensaje a la estación";
        }
        else if (language == "german")
        {
            GetComponent<UnityEngine.UI.Text>().text = "Ich muss diese Nachricht in den Sendebereich bringen.";
        }
        else if (language == "russian")
        {
            GetComponent<UnityEngine.UI.Text>().text = "Мне нужно получить это сообщение в трансляции комнату";
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
