/*
 * Drives the chapter preview panel. SetStoryChapter takes a StoryChapter and the list item that
 * chose it, fills in the name, number and thumbnail, and switches the play, trailer, coins, locker
 * and date objects by chapter state, with a separate layout for the EndMenu scene. The stored
 * chapter and item are then read by PlayTrailer, RemoveLock and playChapter, so SetStoryChapter
 * must run before any of them. A locked chapter hands its list item's countdown to the
 * CooldownCheckerPreview on the same GameObject, and that component's coroutines are stopped on
 * every new selection.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Blog
{
    public class ChapterPreview : MonoBehaviour
    {
        /// <summary>
        /// Single live preview; a later duplicate removes its own component in Awake and leaves
        /// this reference unchanged.
        /// </summary>
        public static ChapterPreview instance;
        // Show chapter preview informations and handles unlocking stories.

        #region Chapter objects

        // Objects to toggle.
        [Header("Chapter objects.")]
        public GameObject playButton;

        public GameObject trailerButton;

        public GameObject coinsButton;

        public Image bigChapterImage;

        public TextMeshProUGUI chapterName;

        public TextMeshProUGUI chapterNumber;

        public TextMeshProUGUI chooseChapter;

        public TextMeshProUGUI contentText;

        public TextMeshProUGUI freeInText;

        /// <summary>
        /// Trailer links indexed by chapter number minus one; the literal string "null" marks a
        /// chapter that has no trailer.
        /// </summary>
        public string[] trailerList;

        public Sprite[] spriteChapterThumb;

        /// <summary>
        /// Thumbnails keyed by sprite name and looked up as "chapter_preview_" plus the chapter
        /// name. The field is static, so a table built in an earlier scene is still there in
        /// EndMenu, which does not rebuild it.
        /// </summary>
        public static Dictionary<string, Sprite> dicSpriteChapterThumb;

        public GameObject locker;

        public TextMeshProUGUI timer;

        /// <summary>
        /// Set to child 3 of the list item whenever a locked chapter is shown.
        /// </summary>
        public GameObject chapterToUnlock;

        public GameObject newChapterDate;

        #endregion Chapter objects

        // If the clock is started.
        public bool timeset = false;

        // Variable containing data from the StoryChapter class.
        private StoryChapter data;


        // Components.
        ScrolItemChapter scriptReference;

        /// <summary>
        /// Keeps the first instance. Outside EndMenu it builds the thumbnail table from
        /// spriteChapterThumb, and two sprites with the same name would make Dictionary.Add throw.
        /// </summary>
        void Awake()
        {
            if(instance != null)
            {
                Destroy(this);
                return;
            }
            instance = this;

            if (SceneManager.GetActiveScene().name != "EndMenu")
            { 
                dicSpriteChapterThumb = new Dictionary<string, Sprite>();
                foreach (Sprite spr in spriteChapterThumb)
                    dicSpriteChapterThumb.Add(spr.name, spr);
            }
        }

        /// <summary>
        /// Fills the localized labels each time the panel is enabled; in EndMenu only the free-in
        /// label is set.
        /// </summary>
        private void OnEnable()
        {
            if (SceneManager.GetActiveScene().name != "EndMenu")
            {
    
                chooseChapter.text = LanguageManager.chooseChapter;
                contentText.text = LanguageManager.contentText;
                freeInText.text = LanguageManager.freeIn;
            }
            freeInText.text = LanguageManager.freeIn;
        }

        /// <summary>
        /// Re-renders the preview only when the changed chapter has the same name as the one on
        /// display, so updates to other list items leave the panel as it is.
        /// </summary>
        public void CheckIfNeedUpdate(StoryChapter chapter,ScrolItemChapter script)
        {
            if(data.name == chapter.name)
            {
                SetStoryChapter(chapter, script);
            }
        }
        
        // This function sets a chapter being previewed and unloads the old one.
        public void SetStoryChapter(StoryChapter chapter, ScrolItemChapter script)
        {
            // Promotion chapters never become the previewed chapter: they log an analytics event
            // chosen by story name and open the chapter's store link, leaving data and
            // scriptReference unchanged.
            if(chapter.state == GlobalEnum.ChapterStatus.Promotion)
            {
                if (chapter.state == GlobalEnum.ChapterStatus.Promotion)
                {
                    if(chapter.name == "teenStory")
                    {
                        //ANALYTIC - PROMOTE TEEN STORY
                        ZenvirixCMS.Instance.FlurryEvent("Promotion_Teen");
                    }
                    else
                    {
                        //ANALYTIC - PROMOTE VAMPIRE STORY
                        ZenvirixCMS.Instance.FlurryEvent("Promotion_Vampire");
                    }
                    
                    Application.OpenURL(chapter.linkgp);
                }
            }
            else
            {
                data = chapter;
                scriptReference = script;
                // Stops any countdown started for the previously shown chapter before the new
                // state is applied.
                gameObject.GetComponent<CooldownCheckerPreview>().StopAllCoroutines();

                if (data != null)
                {
                    string name = data.dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
                    // For "_ar" and "_ir" the localized name goes through ArabicFixer.Fix before
                    // it is displayed.
                    if (GeneralGlobalVariables.strMyLanguage.CompareTo("_ar") == 0 || GeneralGlobalVariables.strMyLanguage.CompareTo("_ir") == 0)
                    {
                        name = ArabicSupport.ArabicFixer.Fix(name, false, false);
                    }
                    chapterName.text = name;
                    // Example: chapter name "3" shows the localized chapter word, a space, and
                    // "3".
                    chapterNumber.text = LanguageManager.chapter + " " + data.name;
                    // The thumbnail must exist under this key, for instance "chapter_preview_3"; a
                    // missing key makes the dictionary indexer throw.
                    bigChapterImage.sprite = dicSpriteChapterThumb["chapter_preview_" + data.name];
                    if (SceneManager.GetActiveScene().name != "EndMenu")
                    {
                        // Main-menu layout: besides the buttons, the thumbnail's material gets
                        // _SepiaAmount 0 for unlocked chapters and 1 for free-to-unlock chapters.
                        switch (data.state)
                        {
                            case GlobalEnum.ChapterStatus.Unlock:
                                playButton.SetActive(true);
                                coinsButton.SetActive(false);

                                EnableTrailer(data.name);
                                locker.SetActive(false);
                                bigChapterImage.material.SetFloat("_SepiaAmount", 0);
                                if (newChapterDate != null)
                                    newChapterDate.SetActive(false);
                                break;
                            case GlobalEnum.ChapterStatus.FreeToUnlock:
                                coinsButton.SetActive(false);
                                playButton.SetActive(false);

                                trailerButton.SetActive(false);


                                locker.SetActive(true);
                                bigChapterImage.material.SetFloat("_SepiaAmount", 1);

                                // In a development build whose player name contains the given
                                // marker, the play button is shown anyway; this matches the unlock
                                // shortcut in playChapter.
                                if (Debug.isDebugBuild && GlobalVariables.strMyName.Contains("Testeric"))
                                {
                                    playButton.SetActive(true);
                                }

                                break;
                            case GlobalEnum.ChapterStatus.Lock:
                                EnableTrailer(data.name);
                                playButton.SetActive(false);
                                locker.SetActive(true);
                                // Chapter "2" never shows the coins button while locked.
                                if (data.name != "2")
                                {
                                    coinsButton.SetActive(true);
                                }
                                else
                                {
                                    coinsButton.SetActive(false);
                                }
                                // Child 3 of the list item is taken as the unlock object, and its
                                // CoolDownCounter goes to the cooldown checker, so the item prefab
                                // must keep that child order.
                                chapterToUnlock = script.transform.GetChild(3).gameObject;
                                gameObject.GetComponent<CooldownCheckerPreview>().OnChapterChange(scriptReference.transform.GetChild(3).GetComponent<CoolDownCounter>());
                                if (newChapterDate != null)
                                    newChapterDate.SetActive(false);
                                break;
                            case GlobalEnum.ChapterStatus.End:
                                // In the main menu an End entry shows no chapter number, and of
                                // the toggled objects only the new-chapter date is active.
                                chapterNumber.text = string.Empty;
                                trailerButton.SetActive(false);
                                playButton.SetActive(false);
                                coinsButton.SetActive(false);
                                locker.SetActive(false);
                                if (newChapterDate != null)
                                    newChapterDate.SetActive(true);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // EndMenu layout: the button rules are the same, but no sepia amount is
                        // set and FreeToUnlock falls to the default case.
                        switch (data.state)
                        {
                            case GlobalEnum.ChapterStatus.Unlock:
                                playButton.SetActive(true);
                                coinsButton.SetActive(false);

                                EnableTrailer(data.name);
                                locker.SetActive(false);
                                if (newChapterDate != null)
                                    newChapterDate.SetActive(false);
                                break;
                          
                            case GlobalEnum.ChapterStatus.Lock:
                                EnableTrailer(data.name);
                                playButton.SetActive(false);
                                locker.SetActive(true);
                                if (data.name != "2")
                                {
                                    coinsButton.SetActive(true);
                                }
                                else
                                {
                                    coinsButton.SetActive(false);
                                }
                                chapterToUnlock = script.transform.GetChild(3).gameObject;
                                gameObject.GetComponent<CooldownCheckerPreview>().OnChapterChange(scriptReference.transform.GetChild(3).GetComponent<CoolDownCounter>());
                                if (newChapterDate != null)
                                    newChapterDate.SetActive(false);
                                break;
                            case GlobalEnum.ChapterStatus.End:
                                // Here the End entry is labelled as the next chapter. With
                                // numberOfStoryChapter 10 it reads the chapter word followed by
                                // 11.
                                chapterNumber.text = LanguageManager.chapter + " " + (GlobalVariables.storyBook.numberOfStoryChapter + 1);
                                trailerButton.SetActive(false);
                                playButton.SetActive(false);
                                coinsButton.SetActive(false);
                                locker.SetActive(false);
                                if (newChapterDate != null)
                                    newChapterDate.SetActive(true);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        public ScrolItemChapter GetScrollItemChapter()
        {
            return scriptReference;
        }

         /// <summary>
         /// Shows or hides the trailer button and returns whether a link exists. Example: name "3"
         /// parses to 3 and is decremented to index 2, and trailerList[2] is compared with "null".
         /// </summary>
         public bool EnableTrailer(string chapterName)
        {
            int number = 1;
            int.TryParse(chapterName, out number);
            number--;


             if (trailerList[number].CompareTo("null") != 0)
             {
                 trailerButton.SetActive(true);
                 return true;
             }
             else
             {
                 trailerButton.SetActive(false);
                 return false;
             }
         }
         
        // Opens the trailer link of the current chapter.
        public void PlayTrailer()
        {
            // Maps the name to an index the same way as EnableTrailer; data must already have been
            // set by SetStoryChapter.
            int number = 1;
            int.TryParse(data.name, out number);
            number--;

            Application.OpenURL(trailerList[number]);
        }
        
         /// <summary>
         /// Unlocks the current chapter. It hides the lock and coins, marks the chapter unlocked in
         /// the story book, lets the list item refresh itself, then shows the play button.
         /// </summary>
         public void RemoveLock()
        {
            locker.SetActive(false);
            coinsButton.SetActive(false);
            GlobalVariables.storyBook.SetChapterUnlock(data);
            scriptReference.OnStatusChange();
            playButton.SetActive(true);
        }
        
        // Loads the selected chapter.
        public void playChapter()
        {
            // Dispatches on the state stored by the last SetStoryChapter. Chapter names are parsed
            // as 1-based numbers and converted to 0-based ids.
            switch (data.state)
            {
                case GlobalEnum.ChapterStatus.Unlock:
                    // A chapter can start only if it is "1" or the previous one has a finish key.
                    // Chapter "3" needs "Finished_2", which is its own 0-based id.
                    if((PlayerPrefs.HasKey("Finished_" + ((int.Parse(data.name) - 1)).ToString()) || data.name == "1" ))
                    {
                        // Stores the 0-based chapter and lets the Canvas ScenaControler continue
                        // toward gameplay.
                        GlobalVariables.SetChapterStory((int.Parse(data.name) - 1));
                        GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextScene();
                    }
                    else
                    {
                        GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowFinishPrevious();
                    }
                    break;
                case GlobalEnum.ChapterStatus.FreeToUnlock:
                    if (Debug.isDebugBuild && GlobalVariables.strMyName.Contains("Testeric"))
                    {
                        GlobalVariables.storyBook.SetChapterUnlock(data);
                        scriptReference.OnStatusChange();
                    }
                    // Saves the 0-based chapter id under ChapterReward and requests the reward ad;
                    // in the development shortcut the chapter is also unlocked at once.
                    PlayerPrefs.SetInt("ChapterReward", int.Parse(data.name) - 1);
                    PlayerPrefs.Save();
                    //ANALYTIC - UNLOCK COIN REWARD CHAPTER
                    ZenvirixCMS.Instance.FlurryEvent("GetReward" + data.name);
                    ZenvirixCMS.Instance.ShowAd("Reward");

                    break;
                case GlobalEnum.ChapterStatus.Lock:
                    if (Debug.isDebugBuild && GlobalVariables.strMyName.Contains("Testeric"))
                    {
                        GlobalVariables.storyBook.SetChapterUnlock(data);
                        scriptReference.OnStatusChange();
                    }
                    else
                    {
                        // Outside the development shortcut, the finish-previous popup appears only
                        // in MainMenu; in other scenes the tap does nothing.
                        if (SceneManager.GetActiveScene().name == "MainMenu")
                            GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowFinishPrevious();
                    }
                    break;
                case GlobalEnum.ChapterStatus.End:
                    
                    //ANALYTIC - BUY ANOTHER CHapter
                    ZenvirixCMS.Instance.FlurryEvent("BlogTrailerChapter");

                    // End entries log an analytics event and then call WatchTrailer on
                    // Aplikacija.Instance.
                    Aplikacija.Instance.WatchTrailer();

                    break;
                case GlobalEnum.ChapterStatus.Promotion:
                    if (data.name == "teenStory")
                    {
                        //ANALYTIC - PROMOTE TEEN STORY
                        ZenvirixCMS.Instance.FlurryEvent("Promotion_Teen");
                    }
                    else
                    {
                        //ANALYTIC - PROMOTE VAMPIRE STORY
                        ZenvirixCMS.Instance.FlurryEvent("Promotion_Vampire");
                    }

                    // Opens the stored chapter's store link after the story-specific analytics
                    // event.
                    Application.OpenURL(data.linkgp);

                    break;
                default:
                    break;
            }
        }
    }
}
