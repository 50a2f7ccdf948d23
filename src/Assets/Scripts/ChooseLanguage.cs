/*
 * Cycles the attached UI Text through a start prompt in four languages. Each one shows for two
 * seconds of accumulated frame time, then the cycle restarts.
 */
using UnityEngine;

public class ChooseLanguage : MonoBehaviour {

    float timer;

    string eng = "Choose a Language to Start";
    string spa = "Elija un idioma para comenzar";
    string ger = "Wählen Sie eine Sprache zum Starten";
    string rus = "Bыбepитe язык чтобы нaчaть";



    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        timer += Time.deltaTime;

        if(timer >= 0 && timer < 2)
        {
            GetComponent<UnityEngine.UI.Text>().text = eng;
        }
        else if(timer >= 2 && timer < 4)
        {
            GetComponent<UnityEngine.UI.Text>().text = spa;
        }
        else if(timer >= 4 && timer < 6)
        {
            GetComponent<UnityEngine.UI.Text>().text = ger;
        }
        else if (timer >= 6 && timer < 8)
        {
            GetComponent<UnityEngine.UI.Text>().text = rus;
        }
        else
        {
            // When the timer reaches 8 this frame changes no text and only resets the timer. For
            // example, at 8.01 the Russian prompt stays for one more frame, and English returns on
            // the next frame.
            timer = 0;
        }
    }
}
