/*
 * Runs one round of the egg-jump scene. Start resets the shared static state, taps or the space
 * key become jumps, the next nest comes from the object pool, and the game-over or win screen is
 * shown. The nest, fall-detection and starting-platform scripts write the static fields such as
 * lastPlatform, score, totalLifes and isJumping. Update reads those fields each frame to refresh
 * the texts and to detect a fall or the end of the round. A new nest is pulled only on a jump
 * where the number of nests spawned equals the number landed on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EggScript : MonoBehaviour
{
    public Text eggLeftText;
    public GameObject gameOverText;
    public GameObject gameWinText;
    public GameObject gameOverScreen;
    public GameObject gameWinScreen;
    public GameObject confirmScreen;
    /// <summary>
    /// Static so the trigger scripts can change it; Start sets it back to 10 each time the scene
    /// loads.
    /// </summary>
    public static int totalLifes;
    public static int score;
    public Text scoreText;
    public Text scoreText_GameOver;
    int highScore;
    public Text highScoreText;
    public Text highScoreText_GameOver;
    public GameObject loginPanelScreen;
    public InputField usernameInput;
    public GameObject name;
    public GameObject submit;
    public Button btnSubmit;
    /// <summary>
    /// Copied from the name field every frame and shown on the end screens; being static, it
    /// outlives a scene reload, and Start writes it back into the input field.
    /// </summary>
    public static string LogName;
    public Text GameOver_PlayerNameText;
    public GameObject canvas;
    public Rigidbody eggRB;
    public BoxCollider eggCollider;
    public Transform nestGenPoint;
    public GameObject nestPrefab;
    GameObject tempNestPrefab;
    GameObject gameCamera;
    float genInterval;
    float xBound;
    float yBound;
    Vector3 screenPos;
    bool isGameFinished;
    public static bool isGameOver;
    public static bool isEggFalling;
    public static Vector3 eggLastPos;
    /// <summary>
    /// The nest the egg last landed in, set by NestPlatformScript; it is the reference for fall
    /// detection, respawn height and the fall trigger's position.
    /// </summary>
    public static GameObject lastPlatform;

    public static bool isGameStarted;
    int totalBowlGenerated;
    /// <summary>
    /// Incremented on each landing and compared with totalBowlGenerated to decide whether a jump
    /// spawns a nest.
    /// </summary>
    public static int totalBowlsCovered;
    public static GameObject eggFallDetection;
    GameObject lastBowlGenerated;
    public static bool isJumping;
    public static bool isPlatformCollision;

    public Sprite green;
    public Sprite yellow;
    public Sprite orange;
    public Sprite purple;
    public Sprite greenishYellow;
    public Sprite brown;
    public Image egg;
    public GameObject startingPoint;

    public void MainMenu_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        SceneManager.LoadScene("Main Menu");
    }

    public void PlayAgain_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        loginPanelScreen.SetActive(false);
        SceneManager.LoadScene("Egg");
    }

    /// <summary>
    /// A timeScale of 0 pauses physics and scaled-time waits while the confirm screen is up; No_UI
    /// sets it back to 1, and Start does the same after a scene load.
    /// </summary>
    public void Home_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        Time.timeScale = 0;
        confirmScreen.SetActive(true);
    }

    public void Yes_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        SceneManager.LoadScene("Main Menu");
    }

    public void No_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        confirmScreen.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// By the time the 0.2 second wait ends, every Start in the loaded scene has run, including the
    /// pool's, which builds the list GetPooledObject reads; the first nest then goes 240 units
    /// below the generation point.
    /// </summary>
    IEnumerator CreatePlatforms()
    {
        yield return new WaitForSeconds(0.2f);     
        var newObject = NewObjectPoolingScript.current.GetPooledObject();
        newObject.transform.position = nestGenPoint.position + new Vector3(0, -240, 0);
        newObject.SetActive(true);

    }
    void Start()
    {
        if (LogName != null)
        {
            usernameInput.text = LogName;
        }
        // The second argument is the value used when no key is stored; highScore is still 0 here,
        // so a first run shows 0.
        highScore = PlayerPrefs.GetInt("highScore", highScore);
        highScoreText.text = highScore.ToString();
        isPlatformCollision = false;
        isGameStarted = false;
        Time.timeScale = 1;
        totalLifes = 10;
        isGameOver = false;
        isJumping = false;
        gameOverScreen.SetActive(false);
        confirmScreen.SetActive(false);
        eggFallDetection = GameObject.Find("EggFallDetection");
        totalBowlsCovered = 0;
        eggLastPos = eggRB.transform.position;
        isEggFalling = false;
        isGameFinished = false;
        score = 0;
        canvas.GetComponent<Canvas>().sortingLayerName = "UI";
        gameCamera = GameObject.Find("Camera");

        // An eggSelected with no matching case, such as the "none" the main menu sets, leaves the
        // Image's sprite unchanged.
        switch (MainMenuScript.eggSelected)
        {
            case "Green Egg":
                egg.sprite = green;
                break;
            case "Yellow Egg":
                egg.sprite = yellow;
                break;
            case "Orange Egg":
                egg.sprite = orange;
                break;
            case "Purple Egg":
                egg.sprite = purple;
                break;
            case "Greenish Yellow Egg":
                egg.sprite = greenishYellow;
                break;
            case "Brown Egg":
                egg.sprite = brown;
                break;
        }
        StartCoroutine("CreatePlatforms");

    }

    public void SaveUsername(string newName)
    {
        LogName = newName;
    }

    void Update()
    {
        // The name is re-read every frame; removing validateLogin before adding it keeps a single
        // subscription on the button despite the add in each frame.
        LogName = name.GetComponent<InputField>().text;
        btnSubmit = submit.GetComponent<Button>();
        btnSubmit.onClick.RemoveListener(validateLogin);
        btnSubmit.onClick.AddListener(validateLogin);

        // While the egg falls, the rest of Update is skipped, with no text refresh and no jump
        // input, until EggFallDetectionScript clears the flag after the respawn.
        if (isEggFalling)
        {
            return;
        }
        if (isGameFinished)
        {
            Debug.Log("Game Over");
            return;
        }
        if (lastPlatform)
        {
            // Dropping below the last nest's y counts as a fall; making the egg's collider a
            // trigger lets it pass through solid colliders down into the fall trigger.
            if (eggCollider.gameObject.transform.position.y < lastPlatform.transform.position.y)
            {
                isEggFalling = true;
                eggCollider.isTrigger = true;
            }
            // The stored high score rises with the score, so it is already saved to PlayerPrefs
            // when an end screen appears.
            if (score >= highScore)
            {
                highScore = score;
                PlayerPrefs.SetInt("highScore", highScore);
            }
        }
        // This block runs once: it clears isGameOver and sets isGameFinished, and the early return
        // above then stops later frames.
        if (isGameOver)
        {
            Time.timeScale = 0;
            highScoreText_GameOver.text = "High Score:" + highScore.ToString();
            scoreText_GameOver.text = "Score: " + score.ToString();
            GameOver_PlayerNameText.text = "Player:"+LogName;
            gameOverScreen.SetActive(true);
            gameOverText.SetActive(true);
            SoundManagerScript.gameOverAudioSource.Play();
            isGameOver = false;
            isGameFinished = true;
        }
        eggLeftText.text = totalLifes.ToString();
        scoreText.text = "Score: " + score.ToString();
        SetWinScoreText();
        highScoreText.text = "High Score: " + highScore.ToString();

        // A jump is ignored until a landing script clears isJumping; the first jump also sets
        // isGameStarted, which StartingPlatformScript checks.
        if (Input.GetKeyDown(KeyCode.Space) && !isJumping)
        {
            isGameStarted = true;
            isJumping = true;
            SoundManagerScript.jumpAudioSource.Play();
            eggRB.velocity = new Vector3(0, 700f, 0);
            if (totalBowlGenerated == totalBowlsCovered)
            {
                var nest = NewObjectPoolingScript.current.GetPooledObject();
                nest.SetActive(true);
                // The int overload of Random.Range excludes the top, so the nest lands between 80
                // units left and 79 units right of the generation point.
                nest.transform.position = nestGenPoint.position + new Vector3(Random.Range(-80, 80), 0, 0);
                nest.transform.rotation = Quaternion.identity;
                nest.transform.parent = canvas.transform;
                totalBowlGenerated++;
                if (lastPlatform)
                {
                    // The fall trigger goes 235 units below the last nest.
                    eggFallDetection.transform.position = new Vector3(0, lastPlatform.transform.position.y - 235, 0);
                }
            }
            // Parenting to the canvas detaches the egg from whatever a landing attached it to, so
            // that object's motion no longer carries it.
            eggRB.transform.parent = canvas.transform;
            eggRB.AddTorque(new Vector3(0, 0, 760f), ForceMode.Impulse);
        }
    }

    public void SetWinScoreText()
    {
        scoreText.text = "Score: " + score.ToString();
        // Each landing adds 10 from 0, so 1000 after 100 landings does not win and 1010 after 101
        // does.
        if (score >= 1001)
        {
            Time.timeScale = 0;
            highScoreText_GameOver.text = "High Score:" + highScore.ToString();
            scoreText_GameOver.text = "Score: " + score.ToString();
            GameOver_PlayerNameText.text = "Player :" + LogName;
            gameOverScreen.SetActive(true);
            gameWinText.SetActive(true);
            SoundManagerScript.gameWinAudioSource.Play();
            isGameOver = false;
            isGameFinished = true;
        }
    }
    /// <summary>
    /// Hides the login panel once a name has been typed; an empty field leaves the panel open.
    /// </summary>
    void validateLogin()
    {
        if (LogName != string.Empty)
        {
            print("Login Succsess");
            SoundManagerScript.buttonAudioSource.Play();
            loginPanelScreen.SetActive(false);
        }
    }
    /// <summary>
    /// LateUpdate runs after this frame's Update, so the camera uses the egg's current position,
    /// 100 units above it; while the egg falls the camera stays where it is.
    /// </summary>
    void LateUpdate()
    {
        if (!isEggFalling)
        {
            gameCamera.transform.position = new Vector3(0, 100 + eggRB.transform.position.y, 0);
        }

    }

    /// <summary>
    /// Does the same jump as the space key in Update for a UI button, except that the fall trigger
    /// goes 100 units below the last nest instead of 235.
    /// </summary>
    public void TapToJump_UI()
    {
        if (!isJumping)
        {
            isGameStarted = true;
            isJumping = true;
            SoundManagerScript.jumpAudioSource.Play();
            eggRB.velocity = new Vector3(0, 700f, 0);
            if (totalBowlGenerated == totalBowlsCovered)
            {
                var nest = NewObjectPoolingScript.current.GetPooledObject();
                nest.SetActive(true);
                nest.transform.position = nestGenPoint.position + new Vector3(Random.Range(-80, 80), 0, 0);
                nest.transform.rotation = Quaternion.identity;
                nest.transform.parent = canvas.transform;
                totalBowlGenerated++;
                if (lastPlatform)
                {
                    eggFallDetection.transform.position = new Vector3(0, lastPlatform.transform.position.y - 100, 0);
                }
            }
            eggRB.transform.parent = canvas.transform;
            eggRB.AddTorque(new Vector3(0, 0, 760f), ForceMode.Impulse);
        }
    }

}
