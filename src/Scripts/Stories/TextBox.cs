/*
 * Types a story line into a TextMeshPro label character by character. It also switches the speech
 * bubble style and the next and end-of-line buttons around that typing. SetPosition moves the box
 * under an actor's holder and plays its open animation, or calls AnimScaleFinish straight away.
 * AnimScaleFinish picks the bubble and starts the ShowText coroutine for the line previously
 * stored by ShowLine. EndOfLine jumps to the full text, and Next/NextCode clear the box and ask
 * StoryManager for the next line. FormatLine wraps text and substitutes names for every displayed
 * line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Blog
{
    public class TextBox : MonoBehaviour
    {
        private StoryManager _storyManager;
        public ActorManager _actorManager;
        private TextMeshProUGUI textLine;
        private Transform imgArrow;
        private Button btnEndOfLine;
        public Button btnNext;
        private bool isShowTextProgress;
        /// <summary>
        /// The line being displayed, set by ShowLine. StoryManager sets it to null while a choice
        /// panel is open.
        /// </summary>
        private Line _line;

        private MenuManager _menuManager;
        public Color colTextStart;
        /// <summary>
        /// colTextStart is the normal text colour used by SetColor. colTextName is overwritten in
        /// Start with the actor name label's colour.
        /// </summary>
        public Color colTextName;

        /// <summary>
        /// Registers this box on StoryManager. The end-of-line and next buttons are siblings, found
        /// through transform.parent, so they must sit under the box's parent when Awake runs.
        /// </summary>
        private void Awake()
        {

            _menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
            _storyManager = GameObject.Find("Aplikacija").GetComponent<StoryManager>();
            _storyManager._textBox = this;
            _actorManager = GameObject.Find("Aplikacija").GetComponent<ActorManager>();

            textLine = transform.Find("Text").GetComponent<TextMeshProUGUI>();
            btnEndOfLine = transform.parent.Find("ButtonEOL").GetComponent<Button>();
            btnNext = transform.parent.Find("ButtonNext").GetComponent<Button>();

            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
                textLine.alignment = TextAlignmentOptions.TopRight;
            else textLine.alignment = TextAlignmentOptions.TopLeft;
        }


        void Start()
        {
            if (btnEndOfLine != null)
                btnEndOfLine.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(false);

            colTextName = _storyManager.actorText.transform.Find("Name/Text").GetComponent<TextMeshProUGUI>().color;
        }

        /// <summary>
        /// Started by name with StartCoroutine(string, object), which is why
        /// StopCoroutine("ShowText") can cancel it and why the argument arrives as object. Outside
        /// "_ar"/"_ir", each step shows a longer prefix every 0.03 seconds: "Hi" shows "H", then
        /// "Hi".
        /// </summary>
        IEnumerator ShowText(object lineO)
        {
            ShowTextStarted();

            string line = (string)lineO;
            textLine.text = string.Empty;

            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
            {
                // Splits on Environment.NewLine, the same separator FormatLine inserts. Each row
                // is revealed from its end: "abc" shows "c", "bc", "abc", after the rows already
                // finished.
                string[] splitString = line.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                string oldStr = string.Empty;
                foreach (string subS in splitString)
                {
                    for (int i = 1; i <= subS.Length; i++)
                    {
                        textLine.text = oldStr + subS.Substring(subS.Length - i, i);
                        yield return new WaitForSeconds(0.03f);
                    }
                    // Each finished row, including the last, gets a trailing newline before the
                    // next row starts.
                    oldStr = textLine.text + Environment.NewLine;
                    textLine.text = oldStr;
                    yield return new WaitForSeconds(0.03f);
                }
            }
            else {
                for (int i = 1; i <= line.Length; i++)
                {
                    textLine.text = line.Substring(0, i);
                    yield return new WaitForSeconds(0.03f);
                }
            }
            // Reached only if typing was not stopped. EndOfLine and SetText do their own version
            // of this wrap-up.
            ShowTextEnded();
        }

        void ShowTextStarted()
        {
            isShowTextProgress = true;
            if (btnEndOfLine != null)
                btnEndOfLine.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(false);
            if (imgArrow != null)
                imgArrow.gameObject.SetActive(false);
        }
        void ShowTextEnded()
        {
            if (btnEndOfLine != null)
                btnEndOfLine.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);

            isShowTextProgress = false;
            _actorManager.CurrentActorStopTalk();
            // Chat actors pass control to the SMSManager on their "Phone" child once the line is
            // fully typed.
            if (_actorManager.GetCurrentActor().name.Contains("Chat_Sms"))
            {

                var phone = _actorManager.GetCurrentActor().transform.Find("Phone").GetComponent<SMSManager>();
                if (phone != null)
                {
                    phone.PushToOld();
                }
            }

            if (imgArrow != null)
                imgArrow.gameObject.SetActive(true);
        }

        public TextMeshProUGUI GetText()
        {
            return textLine;
        }
        public void SetText(string strText)
        {
            // Cancels any typing in progress so it cannot overwrite the text set here.
            StopCoroutine("ShowText");
            // A line starting with '#' loses its first and last characters: "#Hmm#" becomes "Hmm".
            if (strText.Length > 0 && strText[0] == '#')
                textLine.text = FormatLine(strText.Substring(1, strText.Length - 2));
            else
                textLine.text = FormatLine(strText);

            isShowTextProgress = false;
            _actorManager.CurrentActorStopTalk();
        }
        /// <summary>
        /// Completes the current line at once. It depends on _line, so ShowLine must have been
        /// given a non-null line.
        /// </summary>
        public void EndOfLine()
        {
            StopCoroutine("ShowText");
            if (_line.textLine.Length > 0 && _line.textLine[0] == '#')
                textLine.text = FormatLine(_line.textLine.Substring(1, _line.textLine.Length - 2));
            else
                textLine.text = FormatLine(_line.textLine);
            isShowTextProgress = false;
            if (btnEndOfLine != null)
                btnEndOfLine.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
            MomentHolder.instance.TextWritting(false);
            if (imgArrow != null)
                imgArrow.gameObject.SetActive(true);
            _actorManager.CurrentActorStopTalk();
        }

        /// <summary>
        /// Advances only according to MomentHolder's flags. With no moment animation or video
        /// started, it advances at once. With one stopped and its end already called, the moment is
        /// closed, or the video continued, before advancing. With one started but not stopped, it
        /// advances only while that one's end has not been called.
        /// </summary>
        public void Next()
        {
            if (MomentHolder.instance.startedAnimation || MomentHolder.instance.startedVideo)
            {
                if (MomentHolder.instance.stoppedAnimation || MomentHolder.instance.stoppedVideo)
                {
                    if (MomentHolder.instance.momentEndCalled || MomentHolder.instance.videoEndCalled)
                    {
                        if (MomentHolder.instance.momentEndCalled)
                        {
                            MomentHolder.instance.CloseMoment();                            
                        }
                        else if(MomentHolder.instance.videoEndCalled)
                        {
                            MomentHolder.instance.ContinueAfterVideo();                            
                        }
                        NextCode();
                    }
                    else
                    {
                        NextCode();
                    }
                }
                else
                {
                    if (MomentHolder.instance.startedAnimation && !MomentHolder.instance.momentEndCalled)
                        NextCode();
                    if (MomentHolder.instance.startedVideo && !MomentHolder.instance.videoEndCalled)
                        NextCode();
                }
            }
            else
            {
                NextCode();
            }
        }
        public void NextCode()
        {
            // Hides all three bubble styles and clears the text, so nothing stale shows before
            // StoryManager.Next displays the following line.
            _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
            _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(false);
            _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);
            textLine.text = string.Empty;
            SoundManager.StopAllEffect();
            btnNext.gameObject.SetActive(false);
            _storyManager.Next();
        }
        public void ShowLine(Line tempLine)
        {
            _line = tempLine;
        }

        /// <summary>
        /// Chooses the bubble for _line and starts typing. For "Puppy" lines no bubble is shown and
        /// SetColor makes the text transparent. A '#' line becomes bold italic in the Cloud bubble.
        /// "Narrator" and "News" use ImageNarator, and every other actor uses Image.
        /// </summary>
        public void AnimScaleFinish()
        {
            if (_line != null)
            {

                if (_line.actor != "Puppy")
                {
                    if (_line.textLine.Length > 0 && _line.textLine[0] == '#')
                    {
                        textLine.fontStyle = FontStyles.Bold | FontStyles.Italic;

                        _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
                        _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(true);
                        _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);

                        StopCoroutine("ShowText");
                        StartCoroutine("ShowText", FormatLine(_line.textLine.Substring(1, _line.textLine.Length - 2)));
                        // '#' lines stop the actor's talking state right away instead of waiting
                        // for typing to end.
                        _actorManager.CurrentActorStopTalk();
                    }
                    else {
                        textLine.fontStyle = FontStyles.Bold;

                        if (_line.actor != "Narrator" && _line.actor != "News")
                        {
                            _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(true);
                            _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);
                        }
                        else {
                            _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
                            _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(true);
                        }
                        _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(false);

                        StopCoroutine("ShowText");
                        StartCoroutine("ShowText", FormatLine(_line.textLine));
                    }
                    MomentHolder.instance.TextWritting(true);
                }
                else
                {
                    _storyManager.actorText.transform.Find("HolderTexBox/Image").gameObject.SetActive(false);
                    _storyManager.actorText.transform.Find("HolderTexBox/Cloud").gameObject.SetActive(false);
                    _storyManager.actorText.transform.Find("HolderTexBox/ImageNarator").gameObject.SetActive(false);

                    StopCoroutine("ShowText");
                    StartCoroutine("ShowText", FormatLine(_line.textLine));
                    MomentHolder.instance.TextWritting(true);
                }
            }

            SetColor();
        }



        /// <summary>
        /// Makes the box the last child of the actor's PositionTexBox, so it draws on top, and
        /// centres it. The Arrow child, if any, stays hidden until typing ends.
        /// </summary>
        public void SetPosition(Transform actor)
        {
            transform.SetParent(actor.Find("HolderTexBox/PositionTexBox"));
            transform.SetAsLastSibling();

            imgArrow = actor.Find("HolderTexBox/Arrow");
            if (imgArrow != null)
                imgArrow.gameObject.SetActive(false);
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

            // If no opening animation plays, typing starts immediately. Otherwise only the colour
            // is set here.
            bool isOpening = _menuManager.PlayOpenSingleAnimaton(gameObject.GetComponent<Animator>());
            if (!isOpening)
                AnimScaleFinish();
            else
                SetColor();

        }
        /// <summary>
        /// Greedy word wrap at 37 characters, or 42 for "_ar"/"_ir", applied after name
        /// substitution so that inserted names count. With words of length 10 the running sum goes
        /// 0, 11, 22, 33; the fourth word gives 33+10 ≥ 37, so a newline goes before it and the sum
        /// resets to 11. Each row then holds three words. Lines within the limit are returned
        /// unwrapped.
        /// </summary>
        string FormatLine(string strLine)
        {
            int maxNumberInLine = 37;
            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
                maxNumberInLine = 42;

            string strNewLine = string.Empty;
            strLine = strLine.Replace("****", GlobalVariables.strMyName);
            strLine = strLine.Replace("++++", GlobalVariables.strDogName);
            if (strLine.Length > maxNumberInLine)
            {
                string[] words = strLine.Split(' ');
                int sumOfLetter = 0;
                for (int i = 0; i < words.Length; i++)
                {
                    var tempWord = words[i];
                    if (sumOfLetter + tempWord.Length < maxNumberInLine)
                        sumOfLetter += tempWord.Length + 1;
                    else
                    {
                        // The newline comes after the previous word's trailing space, so wrapped
                        // rows end with a space.
                        strNewLine += Environment.NewLine;
                        sumOfLetter = tempWord.Length + 1;
                    }
                    strNewLine += (i == words.Length - 1) ? tempWord : tempWord + " ";
                }
            }
            else
            {
                strNewLine = strLine;
            }
            // Arabic processing runs on the already wrapped text, newlines included.
            if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
            {
                GlobalVariables.SetTackaForArabian(ref strNewLine);
                strNewLine = ArabicSupport.ArabicFixer.Fix(strNewLine, false, false);
            }
            return strNewLine;
}

        /// <summary>
        /// Leaves the colour untouched when there is no line. "Puppy" text gets alpha 0; every
        /// other actor uses colTextStart.
        /// </summary>
        void SetColor()
        {
            if (_line == null)
                return;

            Color tempCol = colTextStart;
            switch (_line.actor)
            {
                case "Puppy":
                    tempCol = new Color(0, 0, 0, 0);
                    break;
            }

            textLine.color = tempCol;
        }
    }
}
