/*
 * Plays a branching story from GlobalVariables.storyBook one line at a time. Show hands each Line
 * to TextBox, ActorManager and ActionManager. When a story item runs out of lines, Show opens one
 * of two four-button answer panels or moves on to the next item, scene, chapter or end of the
 * story. The answer handlers record the choice, put the text box back where LateUpdate found it,
 * and resume with StartStory. Most of the remaining public methods switch effect objects on or
 * off, found by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

namespace Blog
{
    public class StoryManager : MonoBehaviour
    {
        private MenuManager _menuManager;
        /// <summary>
        /// Set in the inspector or in Awake. _textBox is assigned by TextBox.Awake, which registers
        /// itself here.
        /// </summary>
        public ActorManager _actorManager;
        public ActionManager _actionManager;
        public TextBox _textBox;

        public GameObject actorText;
        public GameObject _blackCoverChoiceser;
        public GameObject choiceser;
        public GameObject choiceserTextHolder;
        public GameObject choiceserQuest;
        public List<GameObject> listBtnAnswers;
        public List<GameObject> listBtnAnswersQuest;
        /// <summary>
        /// The text box's parent and world position, captured on the first LateUpdate frame where
        /// isChoserAnima is positive. ChoseAnswer and ChoseAnswerQuest reparent the text box back
        /// to oldChoiceserParent.
        /// </summary>
        private Transform oldChoiceserParent;
        bool isSetOldValue;
        private Vector3 oldChoiceserTextHolder = Vector3.zero;

        /// <summary>
        /// GameObject.Find only returns active objects, so "Canvas", "Aplikacija" and "Talk" must
        /// be active when this runs. choiceser has to be assigned in the inspector, because its
        /// child path is resolved here.
        /// </summary>
        private void Awake()
        {
            _menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
            _actorManager = GameObject.Find("Aplikacija").GetComponent<ActorManager>();
            _actionManager = GameObject.Find("Aplikacija").GetComponent<ActionManager>();

            _blackCoverChoiceser = GameObject.Find("Talk").transform.Find("BlackCoverChoiceser").gameObject;
            actorText = GameObject.Find("Talk").transform.Find("Actor_Text").gameObject;

            choiceserTextHolder = choiceser.transform.Find("TextHolder/PositionTexBox").gameObject;
        }

        // Use this for initialization
        void Start()
        {
            // Builds the visual scene from the storyBook's current scene name before any line is
            // shown.
            SceneCreator.instance.CreateScene(GlobalVariables.storyBook.GetCurrentScene().nameScene);
        }
        public void ResetStory()
        {
            GlobalVariables.ResetStory();
            // Replays from whatever storyBook considers the current line after
            // GlobalVariables.ResetStory.
            StartStory();
        }
        public void StartStory()
        {
            Line tempLine = GlobalVariables.storyBook.GetCurrentLine();
            Show(tempLine);
        }
        public void Next()
        {
            // Advances storyBook's line pointer first. A null result means the current story item
            // has no more lines, which Show handles.
            Line tempLine = GlobalVariables.storyBook.GetNextLine();
            Show(tempLine);
        }
        

        /// <summary>
        /// A non-null line is displayed and its actions run in list order. For null, the current
        /// item type decides: a choice panel opens, or the story moves to the next item and Show
        /// recurses on that item's current line. The recursion continues until a line is found, a
        /// choice item is reached, or no items remain and the scene ends.
        /// </summary>
        public void Show(Line _line)
        {
            if (_line != null)
            {
                _textBox.ShowLine(_line);
                _actorManager.SetActor(_line);
                foreach (var action in _line.actions)
                {
                    _actionManager.DoAction(action);
                }

                // Exact text match; hiding the next button stops the player from advancing past
                // this line.
                if (_line.textLine == "THE END !!!")
                    _textBox.btnNext.gameObject.SetActive(false);
                return;
            }

            if (GlobalVariables.storyBook.GetCurrentType() == GlobalEnum.StoryItemType.Choices)
            {
                ShowChoiceser();
            } else if (GlobalVariables.storyBook.GetCurrentType() == GlobalEnum.StoryItemType.ChoicesQuest)
            {
                ShowChoiceserQuests();
            } else
            {
                // GetNextStoryItem both advances and returns the new item; null means the scene
                // has no items left.
                var tempStoryItem = GlobalVariables.storyBook.GetNextStoryItem();
                if (tempStoryItem != null)
                {
                    Show(GlobalVariables.storyBook.GetCurrentLine());
                }
                else
                {
                    EndOfScene();
                }
            }
        }
        /// <summary>
        /// Closes the actors, then calls WaitForPlayerPrefs after 0.2 seconds. Invoke looks the
        /// method up by its string name, so renaming WaitForPlayerPrefs stops this call from
        /// reaching it.
        /// </summary>
        public void EndOfScene()
        {
            _actorManager.CloseAll();
            Invoke("WaitForPlayerPrefs", 0.2f);
        }
        public void WaitForPlayerPrefs()
        {
            // A non-null next scene loads through ScenaControler. Null falls through to the
            // chapter check.
            var tempStoryScene = GlobalVariables.storyBook.GetNextScene();
            if (tempStoryScene != null)
            {
                GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextScene();
            }
            else
            {
                EndOfChapter();
            }
        }
        public void EndOfChapter()
        {
            // A further chapter sends the player to the end menu instead of loading it directly.
            // Only when no chapter remains does EndOfStory run.
            var tempStoryChapter = GlobalVariables.storyBook.GetNextChapter();
            if (tempStoryChapter != null)
            {
                GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToEndMenu();
            }
            else
            {
                EndOfStory();
            }
        }
        public void EndOfStory()
        {
            // Outside the scene named "MainMenu" this goes to the end menu. Inside it, the story
            // is reset and the next scene is loaded.
            if (SceneManager.GetActiveScene().name != "MainMenu")
                GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToEndMenu();
            else
            {
                GlobalVariables.ResetStory();
                GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextScene();
            }
        }
        
        /// <summary>
        /// Runs after this frame's animations have moved the text box. With isChoserAnima == 1, the
        /// box is pulled into choiceserTextHolder once its world y has dropped to the holder's y.
        /// With any other positive value, isSetOldValue is cleared once the box is back at or below
        /// its saved y, so the next panel captures fresh values. Zero or below does nothing.
        /// </summary>
        private void LateUpdate()
        {
            if (GlobalVariables.isChoserAnima > 0)
            {
                if (!isSetOldValue)
                {
                    oldChoiceserTextHolder = _textBox.transform.position;
                    oldChoiceserParent = _textBox.transform.parent;
                    isSetOldValue = true;
                }
                if (GlobalVariables.isChoserAnima == 1)
                {
                    if (_textBox.transform.position.y <= choiceserTextHolder.transform.position.y)
                    {
                        _textBox.transform.SetParent(choiceserTextHolder.transform);
                        // SetParent keeps the world position by default. Only the local y is then
                        // forced to 10; local x and z stay as placed.
                        _textBox.transform.localPosition = new Vector3(_textBox.transform.localPosition.x, 
                            10f, _textBox.transform.localPosition.z);
                    }
                }
                else
                {
                    if (_textBox.transform.position.y <= oldChoiceserTextHolder.y)
                    {
                        isSetOldValue = false;
                    }
                }
            }
        }

        public void ShowChoiceser()
        {
            // Re-resolved each time because ShowChoiceserQuests points choiceserTextHolder at the
            // quest panel, and LateUpdate reads whichever panel was opened last.
            choiceserTextHolder = choiceser.transform.Find("TextHolder/PositionTexBox").gameObject;
            _menuManager.PlayOpenSingleAnimaton(choiceser.GetComponent<Animator>());
            _textBox.btnNext.gameObject.SetActive(false);
            // Clearing TextBox's line makes its AnimScaleFinish and SetColor skip typing and
            // recolouring while the question is shown.
            _textBox.ShowLine(null);
            _textBox.SetText(GlobalVariables.storyBook.GetCurrentQuestion().textLine);
            _actorManager.SetActor(GlobalVariables.storyBook.GetCurrentQuestion());
            _actorManager.CurrentActorStopTalk();
            // Anchoring at (0,0) brings the dark cover on screen; the answer handlers move it back
            // to (0,3000).
            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            actorText.GetComponent<CanvasGroup>().alpha = 0;

       
        
            List<Answer> tempListAnswers =  GlobalVariables.storyBook.GetListAnswer();
            // Exactly four slots, so listBtnAnswers needs at least four entries, and answers past
            // the fourth are never shown. Example: with two answers, buttons 0 and 1 get text,
            // while 2 and 3 are hidden and labelled "Answer2" and "Answer3".
            for (int i=0; i <4; i++)
            {
                if (i < tempListAnswers.Count)
                {
                    listBtnAnswers[i].gameObject.SetActive(true);
                    listBtnAnswers[i].GetComponent<Animator>().SetTrigger("Normal");
                    string str = tempListAnswers[i].textAnswer;
                    if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
                    {
                        GlobalVariables.SetTackaForArabian(ref str);
                        str = ArabicSupport.ArabicFixer.Fix(str, false, false);
                    }
                    // The name placeholders are replaced after the "_ar"/"_ir" processing, so the
                    // inserted names do not go through ArabicFixer.
                    str = str.Replace("****", GlobalVariables.strMyName);
                    str = str.Replace("++++", GlobalVariables.strDogName);
                    listBtnAnswers[i].transform.Find("Text").GetComponent<TextMeshProUGUI>().text = str;
                }
                else
                {
                    listBtnAnswers[i].gameObject.SetActive(false);
                    listBtnAnswers[i].transform.Find("Text").GetComponent<TextMeshProUGUI>().text = "Answer"+i.ToString();
                }
            }
        }

        /// <summary>
        /// Mirrors ShowChoiceser but uses the quest panel and listBtnAnswersQuest. It differs in
        /// four ways: actorText alpha is left as it is, no "Normal" trigger is set, only "****" is
        /// replaced, and the "++++" placeholder is left in the answer text.
        /// </summary>
        public void ShowChoiceserQuests()
        {
            choiceserTextHolder = choiceserQuest.transform.Find("TextHolder/PositionTexBox").gameObject;
            _menuManager.PlayOpenSingleAnimaton(choiceserQuest.GetComponent<Animator>());
            _textBox.btnNext.gameObject.SetActive(false);
            _textBox.ShowLine(null);
            _textBox.SetText(GlobalVariables.storyBook.GetCurrentQuestion().textLine);
            _actorManager.SetActor(GlobalVariables.storyBook.GetCurrentQuestion());
            _actorManager.CurrentActorStopTalk();
            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

            List<Answer> tempListAnswers = GlobalVariables.storyBook.GetListAnswer();
            for (int i = 0; i < 4; i++)
            {
                if (i < tempListAnswers.Count)
                {
                    listBtnAnswersQuest[i].gameObject.SetActive(true);
                    string str = tempListAnswers[i].textAnswer;
                    if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
                    {
                        GlobalVariables.SetTackaForArabian(ref str);
                        str = ArabicSupport.ArabicFixer.Fix(str, false, false);
                    }
                    str = str.Replace("****", GlobalVariables.strMyName);
                    listBtnAnswersQuest[i].transform.Find("Text").GetComponent<TextMeshProUGUI>().text = str;
                }
                else
                {
                    listBtnAnswersQuest[i].gameObject.SetActive(false);
                    listBtnAnswersQuest[i].transform.Find("Text").GetComponent<TextMeshProUGUI>().text = "Answer" + i.ToString();
                }
            }
        }

        /// <summary>
        /// Waits one frame, then opens each active answer button in list order, 0.5 seconds apart.
        /// </summary>
        private IEnumerator AnswerAnimation()
        {
            yield return null;
            for (int i = 0; i < listBtnAnswers.Count; i++)
            {
                if (listBtnAnswers[i].gameObject.activeSelf)
                {
                    yield return new WaitForSeconds(0.5f);
                    _menuManager.PlayOpenSingleAnimaton(listBtnAnswers[i].GetComponent<Animator>());
                }
            }
        }
        /// <summary>
        /// i indexes listBtnAnswers directly and must be within its range.
        /// </summary>
        public void AnswerAnimation(int i)
        {
            if (listBtnAnswers[i].gameObject.activeSelf)
            {
                _menuManager.PlayOpenSingleAnimaton(listBtnAnswers[i].GetComponent<Animator>());
            }
        }

        public void ChoseAnswerQuest(GameObject goBtn)
        {
            List<ActionStory> listActionStore = null;
            // A button not in listBtnAnswersQuest gives -1: no answer is recorded, but the panel
            // still closes and the story resumes.
            var currentIndex = listBtnAnswersQuest.IndexOf(goBtn);
            if (currentIndex >= 0)
            {
                listActionStore = GlobalVariables.storyBook.SetAnswer(currentIndex);
            }

            // Restores the parent captured in LateUpdate and recentres the box inside it.
            _textBox.transform.SetParent(oldChoiceserParent);
            _textBox.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            _textBox.SetText(string.Empty);
            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 3000);
            actorText.GetComponent<CanvasGroup>().alpha = 1;

            _menuManager.PlayStopSingleAnimaton(choiceserQuest.GetComponent<Animator>());
            _textBox.btnNext.gameObject.SetActive(true);
            // Resumes the story before the answer's actions run, so those actions apply after the
            // next line has been shown.
            StartStory();

            if (listActionStore != null)
            {
                foreach (var action in listActionStore)
                {
                    _actionManager.DoAction(action);
                }
            }
        }

        public void ChoseAnswer(GameObject goBtn)
        {
            List<ActionStory> listActionStore = null;
            // The index is looked up in listBtnAnswers only, even when the button's parent is
            // named "ChoiceserQuest".
            var currentIndex = listBtnAnswers.IndexOf(goBtn);
            if (currentIndex >= 0)
            {
                listActionStore = GlobalVariables.storyBook.SetAnswer(currentIndex);
            }

            _textBox.transform.SetParent(oldChoiceserParent);
            _textBox.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            _textBox.SetText(string.Empty);
            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 3000);
            actorText.GetComponent<CanvasGroup>().alpha = 1;

            // The parent's object name, not the list the button came from, decides which panel's
            // close animation plays.
            if (goBtn.transform.parent.name == "ChoiceserQuest")
            {
                _menuManager.PlayStopSingleAnimaton(choiceserQuest.GetComponent<Animator>());
            }
            else
            {
                _menuManager.PlayStopSingleAnimaton(choiceser.GetComponent<Animator>());
            }
            _textBox.btnNext.gameObject.SetActive(true);
            StartStory();
           
            if (listActionStore != null)
            {
                foreach (var action in listActionStore)
                {
                    _actionManager.DoAction(action);
                }
            }
        }
        /// <summary>
        /// Unlike the answer handlers, this leaves actorText hidden (alpha 0). It resets the "Me"
        /// actor's local position after the story resumes.
        /// </summary>
        public void ConfirmChoseAnswer()
        {
            _blackCoverChoiceser.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 3000);
            actorText.GetComponent<CanvasGroup>().alpha = 0;
            _textBox.btnNext.gameObject.SetActive(true);
            StartStory();
            _actorManager.ResetLocalPosition("Me");
        }
        public void ShowChapterName()
        {
            // GameObject.Find needs the path to be active, while transform.Find also reaches
            // inactive children. That is why inactive effect objects are looked up through their
            // active parent.
            GameObject gObChapterProlog = GameObject.Find("Canvas/Panel/Talk/PrologHolder").transform.Find("BackgroundProlog").gameObject;
            gObChapterProlog.SetActive(true);

            var chapterName = GameObject.Find("Canvas/Panel/Talk").transform.Find("ChapterName").gameObject;
            chapterName.SetActive(true);
            // The chapter title is looked up by the language in
            // GeneralGlobalVariables.strMyLanguage.
            chapterName.transform.Find("Holder/Text").GetComponent<TextMeshProUGUI>().text
                = GlobalVariables.storyBook.GetCurrentChapter().dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
        }

        public void BallAnimation(string trigger)
        {
            var ballObj = GameObject.Find("Canvas/Panel/Talk/BasketballMoving/Ball").GetComponent<Animator>();
            // Any trigger string other than "Fly" fires "Catch".
            if (trigger == "Fly")
                ballObj.SetTrigger("Fly");
            else
                ballObj.SetTrigger("Catch");
        }
        public void BallSetActive(string active)
        {
            // Only the exact string "On" activates; any other value deactivates.
            GameObject.Find("Canvas/Panel/Talk").transform.Find("BasketballMoving").gameObject.SetActive(active == "On" ? true : false);
        }

        public void PaperAnimation()
        {
            // Only ever activates the object; nothing in this class deactivates it.
            var photo = GameObject.Find("Canvas/Panel/Talk").transform.Find("PaperFlaying").gameObject;
            photo.SetActive(true);
        }
        public void PhotoAnimation()
        {
            var photo = GameObject.Find("Canvas/Panel/Talk").transform.Find("FoundPhoto").gameObject;
            photo.SetActive(true);
        }
        public void FoundItem()
        {
            var photo = GameObject.Find("Canvas/Panel/Talk").transform.Find("FoundItem").gameObject;
            photo.SetActive(true);
        }
        public void FoundItem2()
        {
            var photo = GameObject.Find("Canvas/Panel/Talk").transform.Find("FoundItem2").gameObject;
            photo.SetActive(true);
        }

        public void UnconsciousAnimation()
        {
            var photo = GameObject.Find("Canvas/Panel/Talk").transform.Find("Unconscious").gameObject;
            photo.SetActive(true);
        }
        public void MomentAnimation()
        {
            // Activates the object holding the MomentHolder singleton.
            GameObject momentHolder = MomentHolder.instance.gameObject;
            momentHolder.SetActive(true);
        }
        public void MomentAnimationStay(string active)
        {
            MomentHolder.instance.Toggle(active);
        }
        public void MomentAnimationShare()
        {
            var photo = GameObject.Find("Canvas/Panel/Talk").transform.Find("MomentShare").gameObject;
            photo.SetActive(true);
        }

        public void ParticleOn(string onOff)
        {
            GameObject gobParent = GameObject.Find("Canvas/Panel/Talk/Particle");
            // EmissionModule is a handle whose property setters write straight to the particle
            // system, so setting enabled on this local copy takes effect.
            var main = gobParent.GetComponentInChildren<ParticleSystem>().emission;
            if (onOff == "On")
            {
                gobParent.SetActive(true);
                main.enabled = true;
                gobParent.GetComponentInChildren<ParticleSystem>().Play();
            }
            else
            {
                main.enabled = false;
                gobParent.GetComponentInChildren<ParticleSystem>().Stop();
            }
        }
        public void MiniGame(string animalName)
        {
            // The static animal name is set before the mini game object is activated.
            MiniGameInScene.animalName = animalName;
            var photo = GameObject.Find("Canvas/Panel/Talk").transform.Find("MiniGame").gameObject;
            photo.SetActive(true);
        }
        public void Sentinel(string active)
        {
            // Both Sentinel1 and Sentinel2 follow the same "On" rule, found under the background
            // image in "CanvasBack".
            GameObject sentinelFather = GameObject.Find("CanvasBack/Panel/Background/Image1").transform.Find("Sentinel1").gameObject;
            sentinelFather.SetActive(active == "On" ? true : false);
            sentinelFather = GameObject.Find("CanvasBack/Panel/Background/Image1").transform.Find("Sentinel2").gameObject;
            sentinelFather.SetActive(active == "On" ? true : false);
        }
        public void ShowItem(string itemToShow, string active)
        {
            // The child looked up is "ShowItem_" followed by itemToShow; "On" shows it and
            // anything else hides it.
            GameObject obItemToShow = GameObject.Find("Canvas/Panel/Talk/ActorHolder").transform.Find("ShowItem_"+ itemToShow).gameObject;
            obItemToShow.SetActive(active == "On" ? true : false);
        }
    }
}
