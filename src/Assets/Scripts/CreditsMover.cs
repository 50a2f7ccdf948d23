/*
 * Shows the credits sprite for the language stored on the LanguageController object, moves it
 * along its local y axis every physics step, and destroys it when it touches an object tagged
 * MainCamera.
 */
using UnityEngine;

public class CreditsMover : MonoBehaviour {

    public float creditSpeed;
    public bool colliding;

    GameObject languageController;

    public Sprite engCred;
    public Sprite spaCred;
    public Sprite gerCred;
    public Sprite rusCred;

    string language;

    // Use this for initialization
    void Start ()
    {
        languageController = GameObject.Find("LanguageController");

        // The language is read once here, so a later change to it does not swap the sprite.
        language = languageController.GetComponent<LanguageHandler>().language;

        // The checks are exact and case-sensitive, and any unmatched value keeps the sprite set in
        // the editor.
        if (language == "english")
        {
            GetComponent<SpriteRenderer>().sprite = engCred;
        }
        if (language == "spanish")
        {
            GetComponent<SpriteRenderer>().sprite = spaCred;
        }
        if (language == "german")
        {
            GetComponent<SpriteRenderer>().sprite = gerCred;
        }
        if (language == "russian")
        {
            GetComponent<SpriteRenderer>().sprite = rusCred;
        }
    }
	
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed timestep, so creditSpeed is in units per
        // second.
        transform.Translate(new Vector3(0, creditSpeed * Time.deltaTime, 0));
    }

    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "MainCamera")
        {
            Destroy(gameObject);
        }
    }
}
