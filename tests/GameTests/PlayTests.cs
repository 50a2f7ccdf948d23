/*
 * Plays the game with no screen by sending text commands to Game.Run: "click" a named button,
 * "wait" some seconds, or "hold" a key for some seconds. After each run it reads object positions,
 * velocities, texts, sprite names and the active scene index. The engine state is static and
 * shared by every test, so parallel runs are turned off and each test restarts the game with
 * Game.Start, mostly through Begin. Objects are looked up by name with GameObject.Find, so an
 * inactive object reads as missing, and the At, Velocity, Text and Sprite helpers throw on a
 * missing one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the player does in the game, played through the example's own scenes and commands.
public class PlayTests
{
    // Starts the game, clicks a language and, for a later scene, loads it as its door would; then waits.
    static void Begin(string language = "English", int scene = 1, float wait = 3)
    {
        Game.Start();
        Game.Run("click " + language);
        // The language click itself leads to scene 1, as ChosenLanguageIsKeptThroughLaterScenes
        // checks; any other scene is loaded directly, and one Engine.Step runs before the wait.
        if (scene != 1)
        {
            SceneManager.LoadScene(scene);
            Engine.Step();
        }
        Run("wait " + wait);
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Run(line);
        }
    }

    static GameObject Find(string name) => GameObject.Find(name);

    static Vector3 At(string name) => Find(name).transform.position;

    static Vector2 Velocity(string name) => Find(name).GetComponent<Rigidbody2D>().velocity;

    static string Text(string name) => Find(name).GetComponent<Text>().text;

    static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void TitlePromptCyclesTheFourLanguagesEveryTwoSeconds()
    {
        Game.Start();
        // Samples at 1, 3, 5, 7 and 9 seconds, so each falls between two changes; the fifth sample
        // has wrapped round to the first of the four prompts.
        string[] shown = new[] { 1, 2, 2, 2, 2 }.Select(seconds => { Run("wait " + seconds); return Text("Prompt"); }).ToArray();
        Assert.Equal(new[] { "Choose a Language to Start", "Elija un idioma para comenzar", "Wählen Sie eine Sprache zum Starten", "Bыбepитe язык чтобы нaчaть", "Choose a Language to Start" }, shown);
    }

    [Fact]
    public void ChosenLanguageIsKeptThroughLaterScenes()
    {
        Begin("Russian");
        GameObject controller = Find("LanguageController");
        Assert.Equal(1, Scene);
        // In scene 1, walking left reaches the door to scene 3.
        Run("hold LeftArrow 1.5");
        Assert.Equal(3, Scene);
        // The same controller object survives the scene change and keeps the clicked language in
        // lower case.
        Assert.Same(controller, Find("LanguageController"));
        Assert.Equal("russian", controller.GetComponent<LanguageHandler>().language);
    }

    [Fact]
    public void ChosenLanguageShowsInThoughtsDoorAndCredits()
    {
        Begin("Spanish", 1, 1);
        Assert.Equal("Necesito llevar este mensaje a la estación", Text("Thought"));
        Assert.Equal("door_spanish", Sprite("Door"));
        Begin("English", 2, 1);
        Assert.Equal("I need to check the antenna", Text("Thought"));
        Begin("German", 3, 1);
        Assert.Equal("Ich muss auf die Antenne schauen", Text("Thought"));
        Begin("Russian", 4, 1);
        Assert.Equal("credits_russian", Sprite("Credits"));
    }

    [Fact]
    public void OpeningThoughtShowsForThreeSecondsAndLocksControls()
    {
        Begin(wait: 1);
        Assert.NotNull(Find("Thought"));
        // At 1 + 1.5 + 0.2 = 2.7 seconds the thought is still up, so neither walking nor jumping
        // moves the player from x 0, y 0.5.
        Run("hold RightArrow 1.5", "hold UpArrow 0.2");
        Assert.Equal(0, At("Player").x, 2);
        Assert.Equal(0.5, At("Player").y, 2);
        // At 3.3 seconds the thought is gone, and one second of Right covers 3 units.
        Run("wait 0.6");
        Assert.Null(Find("Thought"));
        Run("hold RightArrow 1");
        Assert.Equal(3, At("Player").x, 1);
    }

    [Fact]
    public void ArrowsWalkBothWaysAndTheAnimatorFollows()
    {
        Begin();
        Animator animator = Find("Player").GetComponent<Animator>();
        Run("hold RightArrow 1");
        Assert.Equal(3, At("Player").x, 1);
        // The animator's state is 1 while walking, 0 when standing and 2 after UpArrow; 3 minus
        // 1.5 seconds at 3 units a second gives x -1.5.
        Assert.Equal(1, animator.GetInteger("state"));
        Run("hold LeftArrow 1.5");
        Assert.Equal(-1.5, At("Player").x, 1);
        Run("wait 0.1");
        Assert.Equal(0, animator.GetInteger("state"));
        Run("hold UpArrow 0.1");
        Assert.Equal(2, animator.GetInteger("state"));
    }

    [Fact]
    public void JumpFromTheGroundAndASecondJumpOnlyInTheClouds()
    {
        Begin();
        // A press is taken by the physics step after the frame it comes in.
        Run("hold Space 0.2", "hold UpArrow 0.2");
        // Space jumps at speed 7 and UpArrow in the air adds nothing, so gravity has acted for 0.4
        // s less one step.
        Assert.Equal(7 - 9.81 * (0.4 - Time.deltaTime), Velocity("Player").y, 1);
        Begin(scene: 2);
        Run("hold UpArrow 0.2", "hold Space 0.2");
        // In the clouds Space jumps again in the air and resets the speed to 7, but the UpArrow
        // after it adds no further jump.
        Assert.Equal(7 - 9.81 * (0.2 - Time.deltaTime), Velocity("Player").y, 1);
        Run("hold UpArrow 0.2");
        Assert.Equal(7 - 9.81 * (0.4 - Time.deltaTime), Velocity("Player").y, 1);
    }

    [Fact]
    public void LadderClimbsHoldsAndFreesThePlayer()
    {
        Begin(scene: 2);
        // 4.3 s at 3 units a second brings the player to about x 12.9, at the ladder; one second
        // of UpArrow climbs from 0.5 to 3.5, and with no key held the ladder keeps that height.
        Run("hold RightArrow 4.3", "hold UpArrow 1");
        Assert.Equal(3.5, At("Player").y, 1);
        Run("wait 1");
        Assert.Equal(3.5, At("Player").y, 1);
        // Half a second down drops 1.5 units, the same 3 units a second as climbing; walking off
        // then lets the player fall to the ground at 0.5.
        Run("hold DownArrow 0.5");
        Assert.Equal(2, At("Player").y, 1);
        Run("hold RightArrow 0.6", "wait 1");
        Assert.Equal(0.5, At("Player").y, 2);
    }

    [Fact]
    public void PlatformsMoveAndAMoverCarriesThePlayerFacingEitherWay()
    {
        Begin();
        Run("hold RightArrow 2.66", "hold UpArrow 0.1", "hold RightArrow 1", "wait 0.5");
        float[] offsets = new float[4], moverX = new float[4];
        // Samples follow waits of 1.5 s, 1.5 s, 0.1 s of LeftArrow and then 1.5 s. Equal first
        // offsets show the player being carried; the last is 0.3 less because 0.1 s left at 3
        // units a second moved it, and it kept riding facing left.
        for (int i = 0; i < 4; i++)
        {
            Run(i == 2 ? "hold LeftArrow 0.1" : "wait 1.5");
            (offsets[i], moverX[i]) = (At("Player").x - At("Mover").x, At("Mover").x);
        }
        Assert.True(moverX[0] > 10 && moverX[0] < moverX[1], "the mover turns back at its bound");
        Assert.Equal(offsets[0], offsets[1], 1);
        Assert.Equal(offsets[1] - 0.3, offsets[3], 1);
        float jumpedAt = At("Player").x;
        // A short jump leaves the player above y 2 but within 0.1 of its take-off x, so the mover
        // no longer carries it.
        Run("hold UpArrow 0.02", "wait 0.6");
        Assert.True(At("Player").y > 2 && System.Math.Abs(At("Player").x - jumpedAt) < 0.1, "a jump leaves the mover behind");
        Begin(scene: 2, wait: 0);
        // Over 200 waits of 0.05 s (10 s), MoverStraight must pass within 0.2 of each corner of
        // this rectangle, and CircleMover must keep 2.87 from (6.8, 2.62) at every sample.
        var corners = new (float x, float y)[] { (17, 4), (20, 4), (20, 2), (17, 2) };
        for (int i = 0; i < 200; i++)
        {
            Run("wait 0.05");
            corners = corners.Where(c => Vector(At("MoverStraight").x - c.x, At("MoverStraight").y - c.y) > 0.2f).ToArray();
            Assert.Equal(2.87, Vector(At("CircleMover").x - 6.8f, At("CircleMover").y - 2.62f), 2);
        }
        Assert.Empty(corners);
    }

    static float Vector(float x, float y) => System.MathF.Sqrt(x * x + y * y);

    [Fact]
    public void PlayerFacingRightStaysOnTheCirclingPlatformThroughAWholeTurn()
    {
        Begin(scene: 2);
        Run("hold RightArrow 2.66");
        while (At("Player").y < 1)
        {
            Run("wait 0.02");
        }
        int steps = 0;
        // The platform has lifted the player to y 1; each 0.04 s sample checks it rides 0.6 to 0.8
        // above the platform until back on the ground at 0.5, and 125 to 150 samples means 5 to 6
        // seconds.
        for (; steps < 160 && At("Player").y > 0.51; steps++)
        {
            Assert.InRange(At("Player").y - At("CircleMover").y, 0.6, 0.8);
            Run("wait 0.04");
        }
        Assert.InRange(steps, 125, 150);
    }

    [Fact]
    public void BeamsKillTheLeaptCatKnocksBackAndFallingBehindTheCameraKills()
    {
        Begin(scene: 3);
        // 3 + 3.3 + 2 = 8.3 s after scene 3 loads, the player has walked to about x 9.9, where the
        // beam that appears at 8 s at x 10 kills it.
        Run("hold RightArrow 3.3", "wait 2");
        Assert.Null(Find("Player"));
        Begin();
        // Jumping into the cat knocks the player back, and after landing 0.3 s of Right moves it
        // forward again.
        Run("hold RightArrow 1.2", "hold UpArrow 0.1", "wait 0.2", "hold RightArrow 0.3");
        Assert.True(At("Player").x < 3.5 && Velocity("Player").x < 0, "knocked back, and Right does nothing in the air");
        Run("wait 1", "hold RightArrow 0.3");
        Assert.True(At("Player").x > 2.8, "controls come back on landing");
        Begin(scene: 2);
        Run("hold LeftArrow 1.5", "wait 1");
        Assert.Null(Find("Player"));
    }

    [Fact]
    public void DeadPlayersLevelStartsAgainThreeSecondsLater()
    {
        Begin(scene: 2);
        Run("hold LeftArrow 1.5");
        while (Find("Player") != null)
        {
            Run("wait 0.02");
        }
        // The player has been gone 2.9 s and the level has not restarted; by 3.1 s it has, and one
        // second of Right after the opening thought gives x 3, a fresh start from x 0.
        Run("wait 2.9");
        Assert.Null(Find("Player"));
        Run("wait 0.2", "wait 3", "hold RightArrow 1");
        Assert.Equal(2, Scene);
        Assert.Equal(3, At("Player").x, 1);
    }

    [Fact]
    public void DoorsSecretDoorGoalAndEggLeadOnAndEscapeQuits()
    {
        Begin();
        // A route over the mover reaches scene 2's door, and each later scene is crossed from its
        // own start once the 3 s thought is gone.
        Run("hold RightArrow 2.66", "hold UpArrow 0.1", "hold RightArrow 1", "wait 0.5", "hold RightArrow 3");
        Assert.Equal(2, Scene);
        Run("wait 3", "hold RightArrow 7.2", "wait 2", "hold RightArrow 3");
        Assert.Equal(3, Scene);
        Run("wait 3", "hold RightArrow 5.5");
        Assert.Equal(4, Scene);
        // Walking left from the start leads from scene 3 to scene 5 and from scene 1 to scene 3.
        Begin(scene: 3);
        Run("hold LeftArrow 1.5");
        Assert.Equal(5, Scene);
        Begin();
        Run("hold LeftArrow 1.5");
        Assert.Equal(3, Scene);
        Run("hold Escape 0.1");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void CatLeapsOnceWhenThePlayerComesNearThenLosesItsCollider()
    {
        Begin();
        GameObject cat = Find("Cat");
        // After 1.1 s of walking, at about x 3.3, the cat is still calm; 0.2 s more, to about x
        // 3.9, makes it leap.
        Run("hold RightArrow 1.1");
        Assert.Equal("Untagged", cat.tag);
        Run("hold RightArrow 0.2", "wait 0.2");
        Assert.Equal("BumperHazard", cat.tag);
        Assert.Equal("cat_jump", Sprite("Cat"));
        Assert.True(cat.GetComponent<AudioSource>().played);
        // The leap turns the cat 43.758 degrees about z and sends it left at 3 units a second; a
        // second later its box collider is off.
        Assert.Equal(Quaternion.Euler(0, 0, 43.758f), cat.transform.rotation);
        Assert.Equal(-3, Velocity("Cat").x, 2);
        Run("wait 1");
        Assert.False(cat.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void UfoAndDragonSendABeamEveryEightSecondsForThreeSeconds()
    {
        // The beam timer runs from the scene load in Begin: no beam at 7.9 s, one at 8.1 s and
        // none 3 s after that.
        Begin(scene: 3, wait: 7.9f);
        Assert.Null(Find("UFObeam(Clone)"));
        Run("wait 0.2");
        Assert.Equal(new Vector3(10, 2.5f), At("UFObeam(Clone)"));
        Run("wait 3");
        Assert.Null(Find("UFObeam(Clone)"));
        Begin(scene: 2, wait: 8.1f);
        Assert.Equal(new Vector3(24, 2.5f), At("DragonBeam(Clone)"));
        Run("wait 3");
        Assert.Null(Find("DragonBeam(Clone)"));
    }

    [Fact]
    public void CloudsCameraRisesToKeepUpWithThePlayer()
    {
        Begin(scene: 2);
        Run("hold RightArrow 4.3");
        // At the ladder's foot the camera sits at y 3; while the player climbs, it follows the
        // player's height.
        Assert.Equal(3, At("Main Camera").y, 2);
        Run("hold UpArrow 1.5");
        Assert.Equal(At("Player").y, At("Main Camera").y, 1);
    }

    [Fact]
    public void CreditsScrollAwayThenPlayAgainAndExitWork()
    {
        Begin("German", 4, 1);
        Assert.Equal("credits_german", Sprite("Credits"));
        // A click one second in leaves scene 4 as it is; once the credits are gone by 5 s, the
        // same button leads to scene 0 and clears the chosen language.
        Run("click PlayAgain");
        Assert.Equal(4, Scene);
        Run("wait 4");
        Assert.Null(Find("Credits"));
        Run("click PlayAgain");
        Assert.Equal(0, Scene);
        Assert.Null(Find("LanguageController").GetComponent<LanguageHandler>().language);
        Begin(scene: 4, wait: 5);
        Run("click Exit");
        Assert.True(Application.quitting);
    }
}
