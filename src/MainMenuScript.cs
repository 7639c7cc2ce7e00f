/*
 * Drives the main menu and egg picker: it switches between the menu and character-selection
 * screens and steps the egg scrollbar. It also stores the chosen egg in the static eggSelected,
 * which EggScript reads after the "Egg" scene loads. Start sets the global physics gravity that
 * the game scene then runs under, and resets eggSelected to "none" on each visit to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
     
    public Scrollbar eggCollectionScrollbar;
     
    /// <summary>
    /// Starts at 0 by field default, matching the scrollbar value Start sets.
    /// </summary>
    float scrollValue;
    public GameObject mainMenuScreen;
    public GameObject characterSelectionScreen;

    public static string eggSelected;
    
    public GameObject playButton;  
   

    // Use this for initialization
    void Start () {
        // Gravity of 800 downward; the game scene's jumps start at 700 upward against it.
        Physics.gravity = new Vector3(0, -800f, 0);
        eggCollectionScrollbar.value = 0;
        // Six steps, one per egg button; Previous_UI and Next_UI rely on this count to wrap.
        eggCollectionScrollbar.numberOfSteps = 6;
        Time.timeScale = 1;
        eggSelected = "none";
        characterSelectionScreen.SetActive(false);
     }

    // Update is called once per frame
    void Update () {
		
	}

    public void Start_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        characterSelectionScreen.SetActive(true);
        mainMenuScreen.SetActive(false);
    }

    public void Back_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        mainMenuScreen.SetActive(true);
        characterSelectionScreen.SetActive(false);
    }

    /// <summary>
    /// Shows the main menu without hiding any other screen, unlike Back_UI.
    /// </summary>
    public void BackLogin_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        mainMenuScreen.SetActive(true);
    }
    public void Play_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        SceneManager.LoadScene("Egg");
    }

    public void Quit_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        Application.Quit();
    }

    /// <summary>
    /// Each egg button stores a name that must exactly match a case in EggScript.Start, and reveals
    /// the play button.
    /// </summary>
    public void GreenEgg_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        eggSelected = "Green Egg";
        playButton.SetActive(true);
    }

    public void YellowEgg_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        eggSelected = "Yellow Egg";
        playButton.SetActive(true);
    }

    public void OrangeEgg_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        eggSelected = "Orange Egg";
        playButton.SetActive(true);
    }

    public void PurpleEgg_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        eggSelected = "Purple Egg";
        playButton.SetActive(true);
    }

    public void GreenishYellowEgg_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        eggSelected = "Greenish Yellow Egg";
        playButton.SetActive(true);
    }

    public void BrownEgg_UI()
    {
        SoundManagerScript.buttonAudioSource.Play();
        eggSelected = "Brown Egg";
        playButton.SetActive(true);
    }

    /// <summary>
    /// scrollValue runs from 0 to 5, one position per step, and wraps at both ends. The scrollbar
    /// value is scrollValue / 5, so position 4 gives 0.8.
    /// </summary>
    public void Previous_UI()
    {
        if (scrollValue == 0)
        {
            // Wraps from the first position to the last: 6, minus one, gives 5, and 5 / 5 = 1.
            scrollValue = eggCollectionScrollbar.numberOfSteps;
        }

        scrollValue--;
        // scrollValue is a float, so this division keeps fractions; position 1 gives 0.2.
        eggCollectionScrollbar.value = scrollValue / (eggCollectionScrollbar.numberOfSteps - 1);
    }
    public void Next_UI()
    {
        // Wraps from the last position to the first: at 5, scrollValue becomes -1, the increment
        // makes it 0, and the value becomes 0.
        if (scrollValue == eggCollectionScrollbar.numberOfSteps - 1)
        {
            scrollValue = -1;
        }
        scrollValue++;
        eggCollectionScrollbar.value = scrollValue / (eggCollectionScrollbar.numberOfSteps - 1);
    }
}
