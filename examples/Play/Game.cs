/*
 * Drives the game from text commands in place of a player. Start registers the six scene builders
 * with SceneManager in build order, loads scene 0 and plays one frame. Run then reads one command
 * per line ("click", "hold", "wait" or "show") and plays a whole number of fixed 0.02-second
 * engine frames. Each scene builder creates GameObjects, adds their components and fills in the
 * script fields that link them together. Start must run before Run, because Engine.Reset empties
 * the scene list that Start fills.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's host part: the game's scenes in build order, and the commands that play them.
public static class Game
{
    public static void Start()
    {
        // Fixes the culture so float.TryParse reads "0.5" with a dot and Show prints decimals with
        // a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset also empties SceneManager.scenes and sceneLoaded, so the scenes are registered
        // only after it.
        Engine.Reset();
        // The position in this list is the build index that LoadScene uses: title 0, building 1,
        // clouds 2, space 3, end 4, egg 5.
        SceneManager.scenes.Add(("GGJ2018_title", Title));
        SceneManager.scenes.Add(("GGJ2018_building", Building));
        SceneManager.scenes.Add(("GGJ2018_clouds", Clouds));
        SceneManager.scenes.Add(("GGJ2018_space", Space));
        SceneManager.scenes.Add(("GGJ2018_end", End));
        // Index 5 runs the same builder as index 4, so it builds the same objects under a
        // different scene name.
        SceneManager.scenes.Add(("GGJ2018_egg", End));
        SceneManager.sceneLoaded = scene => Console.WriteLine($"scene {scene.buildIndex} {scene.name}");
        // LoadScene only records the index; the Step below loads the title scene and plays its
        // first frame before any command is read.
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so "wait   1" is still two words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0;
        // Only the last word is parsed: "hold Space 0.5" gives 0.5. If it doesn't parse, timed is
        // false, which rejects "hold" and "wait".
        bool timed = words.Length > 1 && float.TryParse(words[^1], out seconds);
        if (words.Length == 2 && words[0] == "click")
        {
            // Gives null both when no object has that name and when the object has no Button.
            Button button = GameObject.Find(words[1])?.GetComponent<Button>();
            if (button == null)
            {
                Console.WriteLine($"no button {words[1]}");
                return;
            }
            // One frame is played after the click (0.02 / 0.02 = 1 step) so that its effects, such
            // as a scene load, take place.
            button.onClick.Invoke();
            Play(Time.deltaTime);
        }
        else if (words.Length == 3 && words[0] == "hold" && timed && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key))
        {
            // IsDefined is needed because Enum.TryParse also accepts numbers such as "9" that name
            // no key. Hold marks the key as pressed this frame only if it was not already held,
            // and the engine clears that mark after the first step.
            Input.Hold(key);
            Play(seconds);
            Input.Release(key);
        }
        else if (words.Length == 2 && words[0] == "wait" && timed)
        {
            // Plays the frames with no key held.
            Play(seconds);
        }
        else if (line.Trim() == "show")
        {
            // Spaces around "show" are allowed, but "show x" falls through to the error line.
            Show();
        }
        else
        {
            Console.WriteLine($"can't read: {line}");
        }
    }

    static void Play(float seconds)
    {
        // The step count is seconds / 0.02, rounded: 1 gives 50 steps, 0.03 gives 2 (1.5 rounds to
        // even), and 0.01 gives 0 (0.5 rounds to even). Playing stops early once a script calls
        // Application.Quit.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Application.quitting; i++)
        {
            Engine.Step();
        }
    }

    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine($"scene {scene.buildIndex} {scene.name}");
        // Lists objects in the order they were created. Inactive objects are skipped, and so are
        // prefabs, because Engine.Prefab takes them out of the live list.
        foreach (GameObject o in Engine.liveObjects.Where(o => o.activeInHierarchy))
        {
            Vector3 p = o.transform.position;
            string line = $"  {o.name} [{o.tag}] ({p.x:0.00}, {p.y:0.00})";
            if (o.GetComponent<SpriteRenderer>()?.sprite is Sprite sprite)
            {
                line += " sprite " + sprite.name;
            }
            if (o.GetComponent<Text>() is Text text)
            {
                line += $" text \"{text.text}\"";
            }
            if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body)
            {
                line += $" velocity ({body.velocity.x:0.00}, {body.velocity.y:0.00})";
            }
            if (o.GetComponent<Animator>() is Animator animator)
            {
                line += " state " + animator.GetInteger("state");
            }
            // The played flag is never cleared, so this reports any earlier Play, not just one in
            // the last frame.
            if (o.GetComponent<AudioSource>()?.played == true)
            {
                line += " sound played";
            }
            Console.WriteLine(line);
        }
    }

    static GameObject Thing(string name, string tag, float x, float y)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// The box is width by height and centred on (x, y). Trigger boxes are used for doors, ladders,
    /// the camera and the egg.
    /// </summary>
    static GameObject Solid(string name, string tag, float x, float y, float width, float height, bool trigger = false)
    {
        GameObject o = Thing(name, tag, x, y);
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// The label goes into a Text on the same object, where Show prints it. The Button is returned
    /// so that callers can store it in a script field.
    /// </summary>
    static Button AddButton(string name, string label, float x, float y)
    {
        GameObject o = Thing(name, "Untagged", x, y);
        o.AddComponent<Text>().text = label;
        return o.AddComponent<Button>();
    }

    /// <summary>
    /// The order is fixed at english, spanish, german, russian; callers assign elements 0 to 3 to
    /// the matching language fields. For example, "door" gives door_english up to door_russian.
    /// </summary>
    static Sprite[] Sprites(string use) => new[] { "english", "spanish", "german", "russian" }.Select(l => new Sprite(use + "_" + l)).ToArray();

    static void Title()
    {
        LanguageHandler handler = Thing("LanguageController", "Untagged", 0, 0).AddComponent<LanguageHandler>();
        handler.english = AddButton("English", "English", -3, -2);
        handler.spanish = AddButton("Spanish", "Español", -1, -2);
        handler.german = AddButton("German", "Deutsch", 1, -2);
        handler.russian = AddButton("Russian", "Русский", 3, -2);
        GameObject prompt = Thing("Prompt", "Untagged", 0, 2);
        prompt.AddComponent<Text>();
        prompt.AddComponent<ChooseLanguage>();
    }

    // The player on a floor from left to right, with its thought and its respawner.
    static GameObject Level<T>(bool turned, float left, float right) where T : MonoBehaviour, new()
    {
        // The floor's top edge is at y = 0: its centre is at -0.5 and its height is 1. For -6 to
        // 20 it is centred at x = 7 and is 26 wide, so the 1-high player at y = 0.5 stands on it.
        Solid("Floor", "Platform", (left + right) / 2, -0.5f, right - left, 1);
        GameObject thought = Thing("Thought", "Untagged", 0, 2);
        thought.AddComponent<Text>();
        thought.AddComponent<T>();
        // Starts inactive, so the thought script on it does not start until the object is
        // activated through the controller's thought field.
        thought.SetActive(false);
        GameObject player = Solid("Player", "Player", 0, 0.5f, 1, 1);
        if (turned)
        {
            // A 180-degree turn about the y axis makes the player face the other way.
            player.transform.Rotate(0, 180, 0);
        }
        player.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        player.AddComponent<Animator>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.walkSpeed = 3;
        controller.jumpForce = 7;
        controller.decel = 5;
        controller.hitForceX = 4;
        controller.hitForceY = 5;
        controller.thought = thought;
        Thing("Respawner", "Untagged", 0, 0).AddComponent<Respawner>().player = player;
        return player;
    }

    static void Door(float x)
    {
        GameObject door = Solid("Door", "Door", x, 1, 1, 2, true);
        door.AddComponent<SpriteRenderer>();
        DoorChanger changer = door.AddComponent<DoorChanger>();
        // Indexes 0 to 3 match the language order set in Sprites.
        Sprite[] signs = Sprites("door");
        (changer.english, changer.spanish, changer.german, changer.russian) = (signs[0], signs[1], signs[2], signs[3]);
    }

    static GameObject Beam<T>(string name, float x, float y) where T : MonoBehaviour, new()
    {
        // The beam is made as a prefab, so it gets no Start or Update calls and is not listed by
        // show; it is only handed to the beamer script's field.
        GameObject beam = Engine.Prefab(name);
        beam.tag = "StaticHazard";
        beam.transform.position = new Vector3(x, y);
        // A 1 by 6 box; at y = 2.5 it spans y from -0.5 to 5.5.
        beam.AddComponent<BoxCollider2D>().size = new Vector2(1, 6);
        beam.AddComponent<T>();
        return beam;
    }

    static void Building()
    {
        Level<ThoughtTextChanger>(true, -6, 20);
        Solid("SecretDoor", "SecretDoor", -4, 1, 1, 2, true);
        // Moves within x 10 to 14. minY and maxY are both 0.9, so it keeps to one height.
        PlatformMover mover = Solid("Mover", "Mover", 10, 0.9f, 2, 0.5f).AddComponent<PlatformMover>();
        (mover.minX, mover.maxX, mover.minY, mover.maxY) = (10, 14, 0.9f, 0.9f);
        GameObject cat = Solid("Cat", "Untagged", 6, 0.3f, 1, 0.6f);
        cat.AddComponent<SpriteRenderer>().sprite = new Sprite("cat");
        cat.AddComponent<AudioSource>();
        // Not simulated, so the cat stays in place until its script changes that.
        cat.AddComponent<Rigidbody2D>().simulated = false;
        CatController catController = cat.AddComponent<CatController>();
        catController.aimer = new Vector2(-1, 0);
        catController.triggerDist = 2;
        catController.jumpForce = new Vector2(-150, 300);
        catController.catJump = new Sprite("cat_jump");
        catController.meow = new AudioClip("meow");
        Door(18);
    }

    static void Clouds()
    {
        GameObject player = Level<ThoughtTextChangerScene2>(false, -3, 32);
        // A 100-wide trigger strip. The -8 offset centres it at y = 3 - 8 = -5, so it spans -6 to
        // -4, below the floor.
        GameObject camera = Solid("Main Camera", "MainCamera", 0, 3, 100, 2, true);
        camera.GetComponent<BoxCollider2D>().offset = new Vector2(0, -8);
        camera.AddComponent<CameraScroller>().player = player;
        // Starts 2.87 to the right of its origin at (6.8, 2.62).
        CircularMover circle = Solid("CircleMover", "CircleMover", 9.67f, 2.62f, 2, 0.4f).AddComponent<CircularMover>();
        (circle.originX, circle.originY) = (6.8f, 2.62f);
        Solid("Ladder", "Ladder", 13, 2.5f, 1, 5, true);
        // noX and a range of y 2 to 4 let it move only vertically, starting upward.
        MoverStraight straight = Solid("MoverStraight", "Platform", 17, 2, 2, 0.4f).AddComponent<MoverStraight>();
        (straight.minX, straight.maxX, straight.minY, straight.maxY, straight.noX, straight.movingUp) = (17, 20, 2, 4, true, true);
        Thing("Dragon", "Untagged", 24, 6).AddComponent<DragonBeamer>().beam = Beam<DragonBeam>("DragonBeam", 24, 2.5f);
        Door(30);
    }

    static void Space()
    {
        Level<ThoughtTextChangerScene2>(true, -6, 18);
        Solid("Egg", "Egg", -4, 1, 1, 2, true);
        Thing("UFO", "Untagged", 10, 6).AddComponent<UFObeamer>().beam = Beam<UFObeam>("UFObeam", 0, -3.5f);
        // Not a trigger, unlike the doors and the egg, so the player collides with it.
        Solid("Goal", "Goal", 16, 1, 1, 2);
    }

    static void End()
    {
        Solid("Main Camera", "MainCamera", 0, 6, 20, 1, true);
        GameObject credits = Solid("Credits", "Untagged", 0, -6, 4, 4);
        credits.AddComponent<SpriteRenderer>();
        CreditsMover mover = credits.AddComponent<CreditsMover>();
        mover.creditSpeed = 2;
        Sprite[] sprites = Sprites("credits");
        (mover.engCred, mover.spaCred, mover.gerCred, mover.rusCred) = (sprites[0], sprites[1], sprites[2], sprites[3]);
        EndButtonHandler handler = Thing("EndButtons", "Untagged", 0, 0).AddComponent<EndButtonHandler>();
        handler.credits = credits;
        handler.playAgain = AddButton("PlayAgain", "Play Again", -2, -3);
        handler.exit = AddButton("Exit", "Exit", 2, -3);
        // Both buttons start inactive, so show does not list them until a script activates them.
        handler.playAgain.gameObject.SetActive(false);
        handler.exit.gameObject.SetActive(false);
    }
}
