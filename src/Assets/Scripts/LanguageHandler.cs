using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LanguageHandler : MonoBehaviour {

    public Button english;
    public Button spanish;
    public Button german;
    public Button russian;

    public string language;
    

    // Use this for initialization
    void Start ()
    {
        // Keeps the object, and its language field, alive through later scene loads. Outside the
        // title scene the four buttons are never wired.
        DontDestroyOnLoad(this.gameObject);

        
        // Each button stores a language name in the public language field and then loads build
        // index 1.
        if (SceneManager.GetActiveScene().name == "GGJ2018_title")
        {
            english.onClick.AddListener(English);
            spanish.onClick.AddListener(Spanish);
            german.onClick.AddListener(German);
            russian.onClick.AddListener(Russian);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void English()
    {
        language = "english";
        SceneManager.LoadScene(1);
    }

    void Spanish()
    {
        language = "spanish";
        SceneManager.LoadScene(1);
    }

    void German()
    {
        language = "german";
        SceneManager.LoadScene(1);
    }

    void Russian()
    {
        language = "russian";
        SceneManager.LoadScene(1);
    }
}
