/*
 * Controls scene flow and menu setup for the Blog scenes. Awake sends a cold start to the Loading
 * scene once and prepares per-scene objects, and Start sets up either the main menu or the
 * end-menu chapter item. Outside MainMenu, navigation takes two steps: a Go method stores a
 * destination number in GlobalVariables.isNextScene and plays the TransitionCover animation
 * through MenuManager, and the AfterAnim methods perform the SceneManager loads.
 * GoToNextSceneAfterAnima saves the scene name in PlayerPrefs so that SceneCreator can build it
 * inside Gameplay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;

namespace Blog
{
    public class ScenaControler : MonoBehaviour
    {

        MenuManager _menuManager;

        /// <summary>
        /// TransitionCover panel. It is looked up only outside MainMenu, so it stays null in the
        /// main menu.
        /// </summary>
        GameObject blackCover;

        public Button btnRemoveAds;
        public TextMeshProUGUI btnRemoveAdsText;

        public Button btnRestore;
        ScrollManager scrollManager;

        public GameObject editorButton;

        void Awake()
        {

            Resources.UnloadUnusedAssets();
            // A scene entered before the first load is redirected to Loading. The flag set at the
            // end of Awake means this happens only once per run.
            if (!GlobalVariables.isFirstSceneLoaded && SceneManager.GetActiveScene().name != "Loading")
            {
                SceneManager.LoadScene("Loading");
            }
            else
            {
                _menuManager = gameObject.GetComponent<MenuManager>();
                if (SceneManager.GetActiveScene().name != "MainMenu")
                    blackCover = transform.Find("Panel/TransitionCover").gameObject;
                else
                {
                   if(GlobalVariables.ShowStartLanguage())
                    {
                        Animator startLanguageAnimator = transform.Find("StartLanguage").GetComponent<Animator>();
                        gameObject.GetComponent<MenuManager>().PlayOpenAnimation(startLanguageAnimator);
                        // While the start-language panel is open, the play button is dimmed to 0.1
                        // alpha and the native-ads holder is hidden.
                        transform.Find("MainMenu/PlayBtn").GetComponent<CanvasGroup>().alpha = 0.1f;
                        transform.Find("MainMenu/NativeAdsHolder").gameObject.SetActive(false);
                    }
                }
            }
            GlobalVariables.isFirstSceneLoaded = true;
        }

        private void Start()
        {
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                SetRemoveAds();
                SoundManager.instance.SoundAction("MainTheme");
                // The update popup shows only once, because its key is deleted before the popup is
                // displayed.
                if (PlayerPrefs.GetInt("ShowPopUpUpdate") == 1)
                {
                    PlayerPrefs.DeleteKey("ShowPopUpUpdate");
                    transform.Find("PopUp").GetComponent<PopUpManager>().ShowUpdate();
                }
                
            }
            else
            {
                if (SceneManager.GetActiveScene().name == "EndMenu")
                {
                    int idChapter = GlobalVariables.storyBook.GetCurrentNumOfChapter();
                    Transform mainMenuTransform = transform.Find("MainMenu/ButtonEmptyEnd");

                    // When the current chapter number is 1, listChapter[1] is unlocked before the
                    // end item is filled with it.
                    if (idChapter == 1)
                    {
                        GlobalVariables.storyBook.SetChapterUnlock(GlobalVariables.storyBook.listChapter[idChapter]);
                    }

                    mainMenuTransform.GetComponent<ScrolItemChapter>().SetData(GlobalVariables.storyBook.listChapter[idChapter]);
                    // Opens the transition cover found in Awake.
                    blackCover.GetComponent<Animator>().SetBool("IsOpen", true);
                }
                if (SceneManager.GetActiveScene().name == "EditorCharacter" || SceneManager.GetActiveScene().name == "RatingScene")
                {
                    blackCover.GetComponent<Animator>().SetBool("IsOpen", true);
                }

            }
        }

        public void SetRemoveAds()
        {
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                // RemoveAds 0, which is also what GetInt returns for a missing key, shows the
                // localized label; any other value hides the button. The restore button is always
                // hidden here.
                if (PlayerPrefs.GetInt("RemoveAds") == 0)
                    btnRemoveAdsText.text = LanguageManager.removeAds;
                else
                    btnRemoveAds.gameObject.SetActive(false);
                btnRestore.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// MainMenu has no cover to animate, so the scene change starts immediately.
        /// </summary>
        public void GoToNextScene()
        {
            if(SceneManager.GetActiveScene().name != "MainMenu")
            {
                // Destination codes used in this class: 0 home, 1 next scene, 2 end menu, 3
                // editor, 4 blog, 5 rating.
                GlobalVariables.isNextScene = 1;
                _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
            }
            else
            {
                GoToNextSceneAfterAnima();
            }
        }
        public void GoToNextSceneAfterAnima()
        {
            
            int currentSceneNumber = GlobalVariables.storyBook.GetCurrentNumOfScene();

            if (currentSceneNumber < 0 || currentSceneNumber > 8)
                currentSceneNumber = 0;

            // The scene name is saved so that SceneCreator, when asked for "null", can read it
            // back from SceneToLoad after Gameplay loads.
            PlayerPrefs.SetString("SceneToLoad", GlobalVariables.storyBook.GetCurrentScene().nameScene);
            PlayerPrefs.Save();
            if (SceneManager.GetActiveScene().name != "Gameplay")
            {
                SceneManager.LoadScene("Gameplay");
            }
            else
            {
                // Already in Gameplay: the next scene is rebuilt in place without reloading the
                // Unity scene.
                SceneCreator.instance.CreateScene(GlobalVariables.storyBook.GetCurrentScene().nameScene);
            }
        }

        public void GoToBlogAfterAnim()
        {
            Debug.Log("Idem na Blog");
            SceneManager.LoadScene("BlogScene");
        }

        public void GoToRatingAfterAnim()
        {
            SceneManager.LoadScene("RatingScene");
        }

        public void GoToHome()
        {
            GlobalVariables.isNextScene = 0;
            _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
            // Progress is saved when the transition starts, before the new scene loads.
            Aplikacija.Instance.SaveProgress();
        }
        public void GoToHomeAfterAnim()
        {
            SceneManager.LoadScene("MainMenu");
        }

        public void GoToEditorCharacter()
        {
            GlobalVariables.isNextScene = 3;
            _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
            Aplikacija.Instance.SaveProgress();
        }

        public void GoToRating()
        {
            GlobalVariables.isNextScene = 5;
            _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
            Aplikacija.Instance.SaveProgress();
        }

        public void GoToBlog()
        {
            GlobalVariables.isNextScene = 4;
            _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
            Aplikacija.Instance.SaveProgress();
        }

        public void GoToEditorCharacterAfterAnim()
        {
            SceneManager.LoadScene("EditorCharacter");
        }

        public void GoToEndMenu()
        {
            GlobalVariables.isNextScene = 2;
            _menuManager.PlayStopSingleAnimaton(blackCover.GetComponent<Animator>());
        }

        public void GoToEndMenuAfterAnim()
        {
            SceneManager.LoadScene("EndMenu");
        }
        
        public void ShowInsertName()
        {
            Animator insertNameAnimator = transform.Find("InsertName").GetComponent<Animator>();
            gameObject.GetComponent<MenuManager>().PlayOpenAnimation(insertNameAnimator);
        }

        public void SetScrollChapters()
        {
            // The ScrollManager is found by path once and cached. If none is found, an error is
            // logged and no scroll opens.
            if (scrollManager == null)
            {
                scrollManager = transform.Find("Chapters/Holder_Chapters/ChapterScroll/Scroll").GetComponent<ScrollManager>();
                if (scrollManager == null)
                {
                    Debug.LogError("Ne mogu da pronadjem objekat Chapters/ChapterScroll/Scroll");
                    return;
                }
            }
            scrollManager.OpenScroll("Chapter");
        }

        public void RefreshChapterInterface()
        {
            // The main menu rebuilds the whole chapter scroll; EndMenu refreshes only its single
            // chapter item.
            if (SceneManager.GetActiveScene().name == "MainMenu")
                SetScrollChapters();
            else
            {
                if (SceneManager.GetActiveScene().name == "EndMenu")
                {
                    Transform mainMenuTransform = transform.Find("MainMenu/ButtonEmptyEnd");
                    mainMenuTransform.GetComponent<ScrolItemChapter>().OnStatusChange();
                }
            }
        }

        public void ShowEditorButton(string isOn)
        {
            // Only the exact string "On" shows the editor button; any other value hides it.
            if(isOn == "On")
            {
                editorButton.SetActive(true);
            }
            else
            {
                editorButton.SetActive(false);
            }
        }

        public void TestForce()
        {
            // Runs one fixed story action through the ActionManager on the GameObject named
            // Aplikacija.
            ActionStory action = new ActionStory("SetTitle_3_1");
            GameObject.Find("Aplikacija").GetComponent<ActionManager>().DoAction(action);
        }
    }
}
