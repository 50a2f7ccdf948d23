/*
 * Wires the play-again and exit buttons and reveals them only once the credits object has been
 * destroyed. Replay loads build index 0 and destroys the object named LanguageController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndButtonHandler : MonoBehaviour {

    public GameObject credits;

    public Button playAgain;
    public Button exit;

    // Use this for initialization
    void Start ()
    {
        playAgain.onClick.AddListener(PlayAgain);
        exit.onClick.AddListener(Exit);
    }
	
	// Update is called once per frame
	void Update ()
    {
		if (credits == null)
        {
            playAgain.gameObject.SetActive(true);
            exit.gameObject.SetActive(true);
        }
	}

    void PlayAgain()
    {
        SceneManager.LoadScene(0);
        Destroy(GameObject.Find("LanguageController"));
    }

    void Exit()
    {
        Application.Quit();
    }
}
