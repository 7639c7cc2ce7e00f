/*
 * Drives the game through text commands sent to Game.Run, then checks scene objects, static script
 * fields, printed lines and files on disk. xUnit builds a new instance for each test, so the
 * constructor gives every test its own data folder, clears both login names, captures the console
 * and starts the game. Run sends commands in order and echoes each status into the captured
 * output. The helpers find objects by name, so a test reads what is showing rather than what the
 * scripts hold.
 */
using System;
using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the start program, each from a fresh start in its own data folder.
public class JobTests
{
    /// <summary>
    /// Collects everything printed, so tests can look for "Sound: " lines, ad lines, opened URLs
    /// and the statuses Run echoes.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// A new GUID under the temp path keeps one test's PlayerPrefs.txt and screenshot away from
    /// every other test. Nothing here creates it; PlayerPrefs.Save and CaptureScreenshot create it
    /// when they first write.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

    public JobTests()
    {
        // Must come before Game.Start. persistentDataPath reads this variable on every call, and
        // PlayerPrefs reloads whenever the path differs from the one it loaded from, so values
        // left by a previous test are not carried over.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        // These names are static, so without this step a name typed in an earlier test would still
        // be set. The login tests depend on starting with no name.
        EggScript.LogName = ScriptLogin.LogName = null;
        // Set before Game.Start so start-up output, such as the ad line MenuShowsOneAdFormat
        // checks, is captured.
        Console.SetOut(output);
        Game.Start();
    }

    /// <summary>
    /// Returns the status of the last command, or null when no command is given.
    /// </summary>
    static string Run(params string[] commands)
    {
        string status = null;
        foreach (var command in commands)
        {
            // Printing each status puts it into output as well, next to the sound lines it caused.
            Console.WriteLine(status = Game.Run(command));
        }
        return status;
    }

    /// <summary>
    /// Shown is false for hidden objects, because GameObject.Find only finds active ones.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Throws if the object is hidden or missing, so a wrong screen fails the test here.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static Transform Egg => GameObject.Find("Egg").transform;
    /// <summary>
    /// Pooled nests that are inactive are left out, so the count is the number of nests in play.
    /// </summary>
    static GameObject[] Nests => Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<NestScript>()).ToArray();

    [Fact]
    public void MenuNavigation()
    {
        Run("call MainMenuScript.Start_UI");
        Assert.True(Shown("Character Selection") && !Shown("Main Menu Screen"));
        Run("call MainMenuScript.Back_UI");
        Assert.True(!Shown("Character Selection") && Shown("Main Menu Screen"));
        Run("call MainMenuScript.Start_UI", "call MainMenuScript.BackLogin_UI");
        Assert.True(Shown("Main Menu Screen"));
        Run("call MainMenuScript.Quit_UI");
        // Quit_UI reaches Application.Quit, which writes PlayerPrefs.txt even though this test set
        // no value.
        Assert.False(Engine.Running);
        Assert.True(File.Exists(Path.Combine(folder, "PlayerPrefs.txt")));
    }

    [Fact]
    public void EggColourPickedOrSceneSpriteKept()
    {
        // With no colour chosen, the status reports the sprite the scene already has. After
        // PurpleEgg_UI, it reports purple.
        Assert.EndsWith("egg: scene egg", Run("call MainMenuScript.Play_UI"));
        Run("call EggScript.MainMenu_UI", "call MainMenuScript.Start_UI", "call MainMenuScript.PurpleEgg_UI");
        Assert.True(Shown("Play Button"));
        Assert.EndsWith("egg: purple", Run("call MainMenuScript.Play_UI"));
    }

    [Fact]
    public void ScrollStepsAndWrapsAtBothEnds()
    {
        // The scrollbar starts at 0, so Next_UI moves it to 0.2.
        Run("call MainMenuScript.Start_UI", "call MainMenuScript.Next_UI");
        var scrollbar = GameObject.Find("Egg Collection").GetComponent<Scrollbar>();
        Assert.Equal(0.2f, scrollbar.value, 3);
        // Two steps back go from 0.2 to 0 and then wrap to 1.
        Run("call MainMenuScript.Previous_UI", "call MainMenuScript.Previous_UI");
        Assert.Equal(1f, scrollbar.value);
        // Next from 1 wraps round to 0.
        Run("call MainMenuScript.Next_UI");
        Assert.Equal(0f, scrollbar.value);
    }

    [Fact]
    public void MenuLoginNeedsAName()
    {
        // Submit with an empty Name keeps the login panel up and the login page hidden.
        Run("click Submit");
        Assert.True(Shown("Login Panel") && !Shown("Login Page"));
        Run("type Name Ann", "click Submit");
        Assert.True(!Shown("Login Panel") && Shown("Login Page"));
        Assert.Equal("Player: Ann", Text("Player Name"));
    }

    [Fact]
    public void GameLoginKeptForPlayAgainAndShownAtGameOver()
    {
        Run("call MainMenuScript.Play_UI", "click Submit");
        Assert.True(Shown("Login Panel"));
        Run("type Name Ann", "click Submit");
        Assert.False(Shown("Login Panel"));
        // PlayAgain_UI fills the Name field again from the name kept earlier.
        Run("call EggScript.PlayAgain_UI");
        Assert.Equal("Ann", GameObject.Find("Name").GetComponent<InputField>().text);
        // With no lives left, the first miss ends the game. The game-over line has no space after
        // the colon, unlike the menu's "Player: Ann".
        EggScript.totalLifes = 0;
        Run("key space", "miss");
        Assert.Equal("Player:Ann", Text("Player"));
    }

    [Fact]
    public void JumpTakesANestFromThePoolOnceInFlight()
    {
        // The first jump plays the jump sound and takes one nest from the pool, placed at the
        // height of the generation point, so two nests are active.
        Run("call MainMenuScript.Play_UI", "key space");
        Assert.Contains("Sound: jumpAudioClip", output.ToString());
        Assert.Equal(2, Nests.Length);
        var genPoint = GameObject.Find("Nest Generation Point").transform.position;
        Assert.Contains(Nests, n => n.transform.position.y == genPoint.y);
        // A second press while the egg is in the air adds no nest and plays no second jump sound.
        Run("key space");
        Assert.Equal(2, Nests.Length);
        Assert.Single(output.ToString().Split('\n'), l => l.Contains("jumpAudioClip"));

        // After a key jump, the fall detector sits 235 below the last platform. After TapToJump_UI
        // it sits only 100 below.
        Run("land", "key space");
        var left = EggScript.lastPlatform.transform.position.y;
        Assert.Equal(left - 235, EggScript.eggFallDetection.transform.position.y);
        Run("land", "call EggScript.TapToJump_UI");
        Assert.Equal(EggScript.lastPlatform.transform.position.y - 100, EggScript.eggFallDetection.transform.position.y);
    }

    [Fact]
    public void LandingScoresOnlyFromAbove()
    {
        Run("call MainMenuScript.Play_UI", "key space");
        var platform = Nests.OrderBy(n => n.transform.position.y).First().transform.position;
        // An egg 5 units below the lowest nest, so meeting it from underneath, scores nothing.
        Egg.position = platform - new Vector3(0, 5, 0);
        Run("wait 0");
        Assert.Equal(0, EggScript.score);

        Egg.position = new Vector3();
        // A landing from above scores 10, leaves lives at 10, raises the high score and parents
        // the egg to the nest.
        Run("wait 0", "land");
        Assert.Equal("Score: 10", Text("Score"));
        Assert.Equal("10", Text("Lives"));
        Assert.Equal("High Score: 10", Text("High Score"));
        Assert.NotNull(Egg.parent.gameObject.GetComponent<NestScript>());
    }

    [Fact]
    public void FallRespawnsAboveTheLastNestThenEndsTheGameAtZeroLives()
    {
        Run("call MainMenuScript.Play_UI", "key space", "land");
        // With one life, the miss below respawns the egg 41 above the last platform and drops
        // lives to 0 without ending the game.
        EggScript.totalLifes = 1;
        Run("key space", "miss");
        Assert.Equal(EggScript.lastPlatform.transform.position.y + 41, Egg.position.y);
        Assert.Equal(0, EggScript.totalLifes);
        Assert.False(Shown("Game Over Screen"));

        // The next miss at 0 lives freezes time and shows the game-over screen.
        Run("key space", "miss");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Game Over Text"));
        Assert.Equal("Score: 10", Text("Final Score"));
        Assert.Equal("High Score:10", Text("Final High Score"));
        Assert.Contains("Sound: gameOverAudioClip", output.ToString());
    }

    [Fact]
    public void DropBackToTheStartCostsALifeAndSpawnsNoNewNest()
    {
        // A miss straight after leaving the starting point costs one life (10 to 9) and ends the
        // jump. The next jump still leaves only two nests.
        Run("call MainMenuScript.Play_UI", "key space", "miss");
        Assert.Equal(9, EggScript.totalLifes);
        Assert.False(EggScript.isJumping);
        Run("key space");
        Assert.Equal(2, Nests.Length);

        EggScript.totalLifes = 0;
        Run("miss");
        Assert.True(Shown("Game Over Screen"));
    }

    [Fact]
    public void WinOnlyFrom1001Points()
    {
        Run("call MainMenuScript.Play_UI");
        // 990 + 10 = 1000 does not win. The next landing makes 1010 and wins, so a win needs more
        // than 1000 points.
        EggScript.score = 990;
        Run("key space", "land");
        Assert.False(Shown("Game Over Screen"));
        Run("key space", "land");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Win Text"));
        Assert.Equal("Score: 1010", Text("Final Score"));
        Assert.Contains("Sound: gameWinAudioClip", output.ToString());
    }

    [Fact]
    public void HighScoreOutlivesTheProgramAndIsNotLowered()
    {
        // Two landings save a high score of 20. Quit writes it and clears the values in memory, so
        // the second Game.Start reads the file again. A single landing then scores 10 and leaves
        // the high score at 20.
        Run("call MainMenuScript.Play_UI", "key space", "land", "key space", "land", "call EggScript.MainMenu_UI", "call MainMenuScript.Quit_UI");
        Game.Start();
        Run("call MainMenuScript.Play_UI", "key space", "land");
        Assert.Equal("High Score: 20", Text("High Score"));
    }

    [Fact]
    public void PauseResumeAndLeave()
    {
        // Home_UI pauses by setting timeScale to 0 and asks for confirmation. No_UI resumes the
        // game.
        Run("call MainMenuScript.Play_UI", "call EggScript.Home_UI");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Confirm Screen"));
        Run("call EggScript.No_UI");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Confirm Screen"));
        // PlayAgain_UI reloads the Egg scene with 10 lives and a score of 0. Yes_UI and
        // MainMenu_UI each return to the menu.
        Run("key space", "land", "key space", "miss", "call EggScript.PlayAgain_UI");
        Assert.Equal("Egg", Engine.Scene);
        Assert.Equal("10", Text("Lives"));
        Assert.Equal("Score: 0", Text("Score"));
        Run("call EggScript.Yes_UI");
        Assert.Equal("Main Menu", Engine.Scene);
        Run("call MainMenuScript.Play_UI", "call EggScript.MainMenu_UI");
        Assert.Equal("Main Menu", Engine.Scene);
    }

    [Fact]
    public void NestsMoveTurnAtTheWallsAndReturnToThePoolAtTheBottom()
    {
        Run("call MainMenuScript.Play_UI", "key space");
        var nest = Nests[0].transform;
        nest.position = new Vector3(0, nest.position.y, 0);
        // Starting from x = 0, one "wait 0" step must move the nest between about 78.7 and 152.5
        // units either way.
        Run("wait 0");
        Assert.InRange(Math.Abs(nest.position.x), 80 / 60f * 59, 150 / 60f * 61);

        foreach (var wall in new[] { "rightwall", "leftwall" })
        {
            // A nest put on a wall moves back inward in the next frame.
            nest.position = new Vector3(GameObject.Find(wall).transform.position.x, nest.position.y, 0);
            float x = nest.position.x;
            Run("wait 0");
            Assert.True(wall == "rightwall" ? nest.position.x < x : nest.position.x > x);
        }

        // Landing on a second nest sends the first one back to the pool, inactive and with its
        // collider a trigger again.
        Run("land");
        var first = EggScript.lastPlatform;
        Run("key space", "land");
        Assert.False(first.activeInHierarchy);
        Assert.True(first.GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void PoolHandsOutInactiveNestsAndGrowsOnlyIfAllowed()
    {
        Run("call MainMenuScript.Play_UI");
        var pool = NewObjectPoolingScript.current;
        pool.willGrow = false;
        // With growth off, after pooledAmount - 1 nests are taken the pool has no inactive nest
        // left and returns null. With growth on, it hands out a new inactive one.
        for (int i = 0; i < pool.pooledAmount - 1; i++)
        {
            var nest = pool.GetPooledObject();
            Assert.False(nest.activeInHierarchy);
            nest.SetActive(true);
        }
        Assert.Null(pool.GetPooledObject());
        pool.willGrow = true;
        Assert.False(pool.GetPooledObject().activeInHierarchy);
    }

    [Fact]
    public void CameraFollowsTheEggHoldsDuringAFallAndScrollsTheFences()
    {
        Run("call MainMenuScript.Play_UI", "key space", "land");
        var camera = GameObject.Find("Camera").transform.position.y;
        // The camera sits 100 above the egg, and the fence texture scrolls by -0.0015 times the
        // camera height.
        Assert.Equal(Egg.position.y + 100, camera);
        var fence = GameObject.Find("Fence").GetComponent<FenceScript>();
        Assert.Equal(-0.0015f * camera, fence.fence_leftMat.mainTextureOffset.y, 3);

        // Paused, the fall waits and the camera holds.
        Run("key space", "call EggScript.Home_UI", "miss");
        // The fall waits while the game is paused, and the camera stays at its height.
        Assert.True(EggScript.isEggFalling);
        Assert.Equal(camera, GameObject.Find("Camera").transform.position.y);
    }

    [Fact]
    public void SoundsHaveOneSourcePerClip()
    {
        var sources = new[] { SoundManagerScript.buttonAudioSource, SoundManagerScript.EggInBowlAudioSource, SoundManagerScript.EggSpawnAudioSource,
            SoundManagerScript.gameOverAudioSource, SoundManagerScript.gameWinAudioSource, SoundManagerScript.backgroundAudioSource,
            SoundManagerScript.jumpAudioSource, SoundManagerScript.eggFallAudioSource };
        // There are eight sources, each with its own clip, and only one of them loops.
        Assert.Equal(8, sources.Select(s => s.clip).Distinct().Count());
        Assert.Single(sources, s => s.loop);
        Assert.Equal(0.8f, SoundManagerScript.backgroundAudioSource.volume);
        Run("call MainMenuScript.Start_UI");
        Assert.Contains("Sound: buttonAudioClip", output.ToString());
    }

    [Fact]
    public void MenuShowsOneAdFormat()
    {
        // Only output from the constructor's Game.Start is read here. Exactly one of the three ad
        // lines must appear.
        var printed = output.ToString();
        var formats = new[] { "Ad: interstitial shown", "Ad: rewarded video shown", "Ad: banner shown at position 5, margin 0" };
        Assert.Single(formats, printed.Contains);
    }

    [Fact]
    public void ShareShowsTheScreenshotIntentOnceUntilFocusReturns()
    {
        // A second press while the share screen is up starts no second intent, so setAction is
        // printed once. The screenshot lands in the test's own folder.
        Run("call MainMenuScript.Play_UI", "call ShareScore.ShareBtnPress", "call ShareScore.ShareBtnPress");
        var screenshot = Path.Combine(folder, "screenshot.png");
        Assert.True(File.Exists(screenshot));
        var printed = output.ToString();
        // A file:// URI throws from Android 7: the screenshot goes out through the FileProvider.
        Assert.DoesNotContain("file://", printed);
        Assert.Contains("getUriForFile(com.unity3d.player.UnityPlayer.currentActivity, com.example.eggjump.fileprovider, java.io.File(" + screenshot + "))", printed);
        Assert.Contains("addFlags(", printed);
        Assert.Contains("setType(image/png)", printed);
        Assert.Contains("createChooser(android.content.Intent, Share your new score)", printed);
        Assert.Single(printed.Split('\n'), l => l.Contains("setAction"));
        Assert.True(Shown("Share Canvas"));
        // When focus returns, the share canvas is hidden.
        Run("focus on");
        Assert.False(Shown("Share Canvas"));
        // The help button opens the help video link.
        Run("call ShareScore.helpbtn");
        Assert.Contains("Open URL: https://video.example/help", output.ToString());
    }
}
