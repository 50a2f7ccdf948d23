/*
 * Reads the language from the LanguageController object at start and writes the matching antenna
 * line to the attached UI Text.
 */
using UnityEngine;

public class ThoughtTextChangerScene2 : MonoBehaviour
{

    string language;

    // Use this for initialization
    void Start()
    {
        language = GameObject.Find("LanguageController").GetComponent<LanguageHandler>().language;

        // Matching is exact and case-sensitive, and an unmatched value keeps the editor's text.
        // The language is read only once, in Start.
        if (language == "english")
        {
            GetComponent<UnityEngine.UI.Text>().text = "I need to check the antenna";
        }
        else if (language == "spanish")
        {
            GetComponent<UnityEngine.UI.Text>().text = "Necesito comprobar la antena";
        }
        else if (language == "german")
        {
            GetComponent<UnityEngine.UI.Text>().text = "Ich muss auf die Antenne schauen";
        }
        else if (language == "russian")
        {
            GetComponent<UnityEngine.UI.Text>().text = "Мне нужно проверить антенна";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
