/*
 * Builds the "Main Menu" and "Egg" scenes in code. Register hands each builder to Engine, which
 * runs it on every load of that name, after the previous scene's objects are destroyed. Each
 * builder creates objects with Make, adds script components and fills their public fields
 * directly. Panels the scripts show and hide go into the static Screens list. Engine holds a
 * building flag while the builder runs, so SetActive wakes nothing yet; Awake and OnEnable run
 * only after the whole scene and its field values exist.
 */
using System.Collections.Generic;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.UI;

// Lays out the two scenes that the scripts load, with the objects and field values that a scene
// file would give them. Clips, sprites and materials are placeholders named after their fields.
public static class Scenes
{
    // The objects that the scripts show and hide, for the status line.
    public static readonly List<GameObject> Screens = new List<GameObject>();

    public static void Register()
    {
        // Engine looks builders up with the dictionary indexer, so loading a name with no builder
        // here throws after the old scene is already torn down.
        Engine.Register("Main Menu", MainMenu);
        Engine.Register("Egg", Egg);
    }

    static void MainMenu()
    {
        // Screens is static and outlives a load, so it is emptied first; otherwise it would keep
        // the destroyed objects of the last scene.
        Screens.Clear();
        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        var menu = Make("Main Menu").AddComponent<MainMenuScript>();
        // The login panel comes first; its page leads back to the main menu.
        menu.mainMenuScreen = Screen("Main Menu Screen", canvas, false);
        menu.characterSelectionScreen = Screen("Character Selection", canvas, true);
        menu.eggCollectionScrollbar = Make("Egg Collection", menu.characterSelectionScreen).AddComponent<Scrollbar>();
        menu.playButton = Screen("Play Button", menu.characterSelectionScreen, false);

        var login = Make("Login").AddComponent<ScriptLogin>();
        login.loginPanelScreen = Screen("Login Panel", canvas, true);
        login.lname = Make("Name", login.loginPanelScreen);
        login.usernameInput = login.lname.AddComponent<InputField>();
        login.submit = Make("Submit", login.loginPanelScreen);
        login.btnSubmit = login.submit.AddComponent<Button>();
        // Laid out hidden, so its Player Name label is inactive in the hierarchy and stays out of
        // the status line until the page is shown.
        login.loginPanelPage = Screen("Login Page", canvas, false);
        login.PlayerNameText = Label("Player Name", login.loginPanelPage);

        Sounds();
        Make("Ads").AddComponent<AdsScript>();
    }

    static void Egg()
    {
        Screens.Clear();
        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        var game = Make("Game").AddComponent<EggScript>();
        Placeholders<Sprite>(game);
        game.canvas = canvas;
        game.eggLeftText = Label("Lives", canvas);
        game.scoreText = Label("Score", canvas);
        game.highScoreText = Label("High Score", canvas);

        var egg = Make("Egg", canvas);
        egg.tag = "egg";
        game.eggRB = egg.AddComponent<Rigidbody>();
        game.eggCollider = Box(egg, 40, 40, false);
        game.egg = egg.AddComponent<Image>();
        // Status prints this sprite's name in the Egg scene, so it reads "scene egg" until a
        // script assigns another sprite.
        game.egg.sprite = new Sprite { name = "scene egg" };
        // World y is -60, 60 below the egg at y 0. The 40-high boxes give |60| * 2 = 120, not
        // below 40 + 40, so they start apart; 35 above this point gives 70 < 80, an overlap.
        game.startingPoint = Make("Starting Platform", canvas, 0, -60);
        Box(game.startingPoint, 200, 40, false);
        game.startingPoint.AddComponent<StartingPlatformScript>().canvas = canvas;

        game.loginPanelScreen = Screen("Login Panel", canvas, true);
        game.name = Make("Name", game.loginPanelScreen);
        game.usernameInput = game.name.AddComponent<InputField>();
        game.submit = Make("Submit", game.loginPanelScreen);
        game.btnSubmit = game.submit.AddComponent<Button>();
        game.confirmScreen = Screen("Confirm Screen", canvas, false);
        // One object serves as both the game-over and the win screen; only its Game Over Text and
        // Win Text children tell the two apart.
        game.gameOverScreen = game.gameWinScreen = Screen("Game Over Screen", canvas, false);
        game.gameOverText = Screen("Game Over Text", game.gameOverScreen, false);
        game.gameWinText = Screen("Win Text", game.gameOverScreen, false);
        game.scoreText_GameOver = Label("Final Score", game.gameOverScreen);
        game.highScoreText_GameOver = Label("Final High Score", game.gameOverScreen);
        game.GameOver_PlayerNameText = Label("Player", game.gameOverScreen);
        Make("Share").AddComponent<ShareScore>().CanvasShareObj = Screen("Share Canvas", canvas, false);

        // The generation point and the walls are the camera's children, so they follow the egg up.
        // Nests come 240 apart; the tall bottom wall takes back each nest more than 200 below the
        // camera, and so the one below the nest the egg stands in.
        var camera = Make("Camera", null, 0, 100);
        game.nestGenPoint = Make("Nest Generation Point", camera, 0, 360).transform;
        Wall("leftwall", camera, -300, 0, 20, 2000);
        Wall("rightwall", camera, 300, 0, 20, 2000);
        // Centred 700 below the camera with half-height 500, its top edge sits 200 below the
        // camera, at world y -100 to start.
        Wall("bottomwall", camera, 0, -700, 2000, 1000);
        var fall = Make("EggFallDetection", null, 0, -400);
        fall.AddComponent<EggFallDetectionScript>().eggFallDetectionCollider = Box(fall, 2000, 20, true);

        // Left inactive, so it never wakes, GameObject.Find never returns it and it never takes
        // part in contacts; the pool receives it as pooledObject.
        game.nestPrefab = Make("Nest", null, 0, 0, false);
        Box(game.nestPrefab, 100, 60, false);
        var platform = Make("Nest Platform", game.nestPrefab);
        game.nestPrefab.AddComponent<NestScript>().childObject = Box(platform, 80, 20, true);
        platform.AddComponent<NestPlatformScript>().nestPlatformCollider = platform.GetComponent<BoxCollider>();
        var pool = Make("Nest Pool").AddComponent<NewObjectPoolingScript>();
        pool.canvas = canvas;
        pool.pooledObject = game.nestPrefab;
        pool.willGrow = true;

        var fence = Make("Fence").AddComponent<FenceScript>();
        fence.mainCamera = camera;
        Placeholders<Material>(fence);
        Sounds();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var o = new GameObject(name);
        if (parent != null)
        {
            o.transform.parent = parent.transform;
        }
        // Set after the parent, so the setter stores (x, y) as the offset from the parent. A child
        // at (0, 360) of the camera at (0, 100) lands at (0, 460) and follows the camera.
        o.transform.position = (parent != null ? parent.transform.position : new Vector3()) + new Vector3(x, y, 0);
        // While Engine is building, even SetActive(true) wakes nothing; the load enables the
        // active root objects afterwards, so every field set by the builders is in place before
        // Awake.
        o.SetActive(active);
        return o;
    }

    static GameObject Screen(string name, GameObject parent, bool active)
    {
        var o = Make(name, parent, 0, 0, active);
        Screens.Add(o);
        return o;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static BoxCollider Box(GameObject o, float width, float height, bool trigger)
    {
        // Contacts compare twice the centre distance on each axis with the sum of the two sizes. A
        // pair where either box is a trigger gets OnTriggerEnter, otherwise OnCollisionEnter.
        var box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return box;
    }

    static void Wall(string tag, GameObject camera, float x, float y, float width, float height)
    {
        var wall = Make(tag, camera, x, y);
        wall.tag = tag;
        Box(wall, width, height, true);
    }

    static void Sounds()
    {
        Placeholders<AudioClip>(Make("Sound Manager").AddComponent<SoundManagerScript>());
    }

    // Fills each public field of that type with a placeholder named after the field.
    static void Placeholders<T>(MonoBehaviour script) where T : Object, new()
    {
        // GetFields() with no flags gives only public fields, and the exact type test skips fields
        // of derived types or arrays of T.
        foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(T)))
        {
            field.SetValue(script, new T { name = field.Name });
        }
    }
}
