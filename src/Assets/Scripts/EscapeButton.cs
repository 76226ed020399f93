/*
 * Routes the Escape key to the on-screen button that fits the current screen, so pressing Escape
 * acts like clicking that button. Start picks an initial mode from the active scene's name, other
 * scripts can change it through StateToEscape, and Update reads it each frame. An open pop-up
 * always takes priority over the mode.
 */
using System.Collections.Generic;
using Blog;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EscapeButton : MonoBehaviour 
{
    /// <summary>
    /// Current escape mode; only the strings matched in Update have an effect, and any other value
    /// makes Escape do nothing outside pop-ups.
    /// </summary>
    private string stateToEscape;
    public string StateToEscape
    {
        get
        {
            return stateToEscape;
        }
        set
        {
            stateToEscape = value;
        }
    }

    public Button btnHome;
    public Button btnOptionsExit;
    public Button btnSetNameExit;
    public Button btnChapterExit;
    public Button btnPopUpExitUpdate;
    public Button btnPopUpExitPrevious;
    public Button btnClosePrivacy;
    public Button btnResetEdit;
    public Button btnOKEdit;
    public Button btnFAQExit;
    public GameObject popUpMenu;
    private static Dictionary<string, int> cv;

    void Start()
    {
        //obradi poziciju
        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                stateToEscape = "exit";
                break;
            case "EditorCharacter":
                {
                    stateToEscape = "editor";
                    break;
                }
            default:
                stateToEscape = "story";
                // Story scenes whose name contains scene_ look up their main-menu button by
                // hierarchy path; if it is not found, the button set in the Inspector is kept.
                if (SceneManager.GetActiveScene().name.Contains("scene_"))
                {
                    GameObject btnMenu = GameObject.Find("Canvas/Panel/ButtonMainMenu");
                    if (btnMenu != null)
                    {
                        btnHome = btnMenu.GetComponent<Button>();
                    }
                }
                break;
        }
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // An active pop-up is closed first, trying the update exit button and then the
            // previous exit button; if neither button is active, Escape does nothing this frame.
            if (popUpMenu != null && popUpMenu.activeSelf)
            {
                if (btnPopUpExitUpdate.gameObject.activeSelf)
                {
                    btnPopUpExitUpdate.onClick.Invoke();
                }
                else
                {
                    if (btnPopUpExitPrevious.gameObject.activeSelf)
                    {
                        btnPopUpExitPrevious.onClick.Invoke();
                    }
                }
            }
            else
            {
                switch (stateToEscape)
                {
                    case "exit":
                        // In the main menu Escape clicks no button but calls ShowAd with the Exit
                        // key.
                        ZenvirixCMS.Instance.ShowAd("Exit");
                        break;
                    case "story":
                        btnHome.onClick.Invoke();
                        break;
                    case "chapters":
                        btnChapterExit.onClick.Invoke();
                        break;
                    case "options":
                        btnOptionsExit.onClick.Invoke();
                        break;
                    case "name":
                        btnSetNameExit.onClick.Invoke();
                        break;
                    case "editor":
                        // Order matters here: the reset button's handlers run before the OK
                        // button's, so OK sees whatever state the reset left.
                        btnResetEdit.onClick.Invoke();
                        btnOKEdit.onClick.Invoke();
                        break;
                    case "privacy":
                        btnClosePrivacy.onClick.Invoke();
                        break;
                    case "FAQ":
                        btnFAQExit.onClick.Invoke();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
