/*
 * Keeps a login panel in step with a name input: each frame it copies the field into the static
 * LogName and shows it in PlayerNameText. It also keeps a single validateLogin listener on the
 * submit button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptLogin : MonoBehaviour
{
    public GameObject loginPanelScreen;
    public GameObject loginPanelPage;
    public InputField usernameInput;
    public GameObject lname;
    public GameObject submit;
    public Button btnSubmit;
    public static string LogName;
    public Text PlayerNameText;

    // Use this for initialization
    void Start()
    {
        if (LogName != null)
        {
            usernameInput.text = LogName;
        }
    }

    // Update is called once per frame
    void Update()
    {
        LogName = lname.GetComponent<InputField>().text;
        btnSubmit = submit.GetComponent<Button>();
        btnSubmit.onClick.RemoveListener(validateLogin);
        btnSubmit.onClick.AddListener(validateLogin);
        PlayerNameText.text = "Player: " + LogName;
    }

    public void validateLogin()
    {
        // A non-empty name swaps the login panel for the next page; an empty one leaves the panel
        // up.
        if (LogName != string.Empty)
        {
            print("Login Succsess");
            loginPanelScreen.SetActive(false);
            loginPanelPage.SetActive(true);
        }
    }
}
