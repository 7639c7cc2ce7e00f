/*
 * Shares a screenshot through the Android share sheet, and offers a help button that opens a web
 * page. ShareBtnPress shows a share overlay and starts ShareScreenshot, whose isProcessing flag
 * blocks a second press until it ends. The coroutine saves the capture and builds an ACTION_SEND
 * intent with the image and a text. It starts a chooser, then waits for focus to return before
 * hiding the overlay.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;


public class ShareScore : MonoBehaviour
{
    public GameObject CanvasShareObj;
    bool isProcessing = false;
    bool isFocus = false;

    public void helpbtn()
    {
        Application.OpenURL("https://video.example/help");
        SoundManagerScript.buttonAudioSource.Play();
    }
    public void ShareBtnPress()
    {
        if (!isProcessing)
        {
            CanvasShareObj.SetActive(true);
            StartCoroutine(ShareScreenshot());
        }
    }

    void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }

    IEnumerator ShareScreenshot()
    {
        isProcessing = true;
        // Waiting for the end of the frame captures the fully rendered frame, overlay included.
        yield return new WaitForEndOfFrame();
        // On mobile a bare file name is saved under persistentDataPath, which is why destination
        // is built from that path; the factor 2 doubles the resolution.
        ScreenCapture.CaptureScreenshot("screenshot.png", 2);
        string destination = Path.Combine(Application.persistentDataPath, "screenshot.png");


        // A realtime wait still runs when timeScale is 0 on the end screen, and gives the file
        // time to be written.
        yield return new WaitForSecondsRealtime(0.3f);

        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            // From Android 7 a file:// URI handed to another app throws, so the file goes out as a
            // content:// URI of the FileProvider that the Android plug-in's manifest declares.
            AndroidJavaClass fileProviderClass = new AndroidJavaClass("androidx.core.content.FileProvider");
            AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", destination);
            AndroidJavaObject uriObject = fileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, Application.identifier + ".fileprovider", fileObject);
            intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "പാതാളത്തില്\u200D നിന്നും മാവേലിയെ രക്ഷിക്കാന്\u200D കഴിയുമോ  ? https://play.google.com/store/apps/details?id=com.example.eggjump.. Download ചെയ്യൂ 🌟Share ചെയ്യൂ😀 ");
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your new score");
            currentActivity.Call("startActivity", chooser);

            yield return new WaitForSecondsRealtime(1f);
        }
        // The app gets focus back when the user leaves the share sheet; only then is the overlay
        // hidden and a new share allowed.
        yield return new WaitUntil(() => isFocus);
        CanvasShareObj.SetActive(false);
        isProcessing = false;
    }
}
