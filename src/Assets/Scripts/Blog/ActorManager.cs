/*
 * Decides which story actor is on screen and keeps the camera, the background and the speaker-name
 * label in step with that choice. InitializeActorManager must run first: it finds each actor
 * object listed in the story data and stores it by key, then hides them all and sets up the
 * player's avatar. After that, SetActor is called for each story line and routes through
 * ShowActor. ShowActor shows one actor and stops the rest, picks a camera trigger from the shared
 * GlobalVariables.actorToShow, sets the name label, and slides the background. The other methods
 * handle one-off effects on the current actor: clock, phone and chat animations, clothes, kiss and
 * flower overlays.
 */
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using ArabicSupport;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using Anima2D;

namespace Blog
{

    public class ActorManager : MonoBehaviour
    {
        /// <summary>
        /// Maps each story actor key to its scene object; it is filled only by
        /// InitializeActorManager, and actors that could not be found are left out.
        /// </summary>
        private Dictionary<string, GameObject> dicActors;
        /// <summary>
        /// The last name passed to ShowActor, which can be "none" after CloseAll; ShowActor still
        /// holds the previous value while it picks a camera trigger.
        /// </summary>
        private string currentActor = "none";
        public List<Sprite[]> tex_Actor;
        private MenuManager _menuManager;
        private Animator anim_backgound;
        /// <summary>
        /// One of "Left", "Center" or "Right"; ShowActor compares against it so a background
        /// trigger fires only when the side actually changes.
        /// </summary>
        private string backgroundPosition = "Center";

        private StoryManager _storyManager;

        /// <summary>
        /// The speaker name last shown; a change makes the label hide briefly and fade back in.
        /// </summary>
        private string lastActorName = string.Empty;

        /* Clock vars */

        private int animaH;
        /// <summary>
        /// Hour and minute counters that the AnimaClock coroutine advances; AnimationClock resets
        /// both to zero.
        /// </summary>
        private int animaMin;

        /* Kissing variables */
        string actor = "none";
        /// <summary>
        /// An actor and mode saved by KissAnimation so a non-"Move" effect can run later from
        /// CheckFinishChoiceser; FlowerAnimation also writes these fields and does not reset them.
        /// </summary>
        string animMode = "none";

        /// <summary>
        /// Saved by ShowCurrentActor(false) and shown again by ShowCurrentActor(true); it starts as
        /// "none".
        /// </summary>
        string lastShowActor = "none";

        GameObject actorCamera;

        /// <summary>
        /// Stays false until the first name is set, so the first label appears without the delayed
        /// re-enable.
        /// </summary>
        bool firstSetName;

        public void InitializeActorManager()
        {
            // These lookups need the named objects to exist in the loaded scene; any later method
            // that uses the cached references depends on this call having run.
            _menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
            anim_backgound = GameObject.Find("CanvasBack/Panel/Background").GetComponent<Animator>();
            _storyManager = GameObject.Find("Aplikacija").GetComponent<StoryManager>();
            actorCamera = GameObject.Find("Actor Camera");

            // The string "null" means no Anima2D actor currently holds the camera; ShowActor uses
            // this value to choose the camera move.
            GlobalVariables.actorToShow = "null";
            dicActors = new Dictionary<string, GameObject>();

            // Each key is looked for in three places in order: an "Actor_" child of Talk, an
            // "Actor_" child of Talk/ActorHolder, then the first child of a same-named object
            // under Actors.
            foreach (string key in GlobalVariables.storyBook.dicActorsData.Keys)
            {
                Transform holder = GameObject.Find("Canvas/Panel/Talk").transform;
                Transform t = holder.Find("Actor_" + key);
                if (t == null)
                {
                    holder = GameObject.Find("Canvas/Panel/Talk/ActorHolder").transform;
                    t = holder.Find("Actor_" + key);
                }

                if (t == null)
                {
                    holder = GameObject.Find("Actors").transform;
                    t = holder.Find(key);
                    // For the Actors holder, the stored object is the first child of the named
                    // holder, not the holder itself.
                    t = t ? t.GetChild(0) : null;
                }

                if (t)
                {
                    dicActors.Add(key, t.gameObject);
                }
                else
                {
                    // An actor that is not found gets only a warning, so a later SetActor for that
                    // key logs an error and shows nothing.
                    Debug.LogWarning($"Nema ga odgovarajuci actor : _{key}_");
                }
            }

            // CloseAll runs before the avatar setup, so every actor begins stopped and hidden.
            CloseAll();
            SetStartActorText();
            SetStartActorMe();
        }


        public void SetStartActorText()
        {
            Transform t1 = GameObject.Find("Actors").transform;
            foreach (Transform item in t1)
            {
                // Every child of Actors is placed at local (0, 50, 0) as a common start point;
                // MoveActor later offsets from the current position.
                item.localPosition = new Vector3(0f, 50f, 0f);
            }

            Transform t = GameObject.Find("Canvas/Panel/Talk/Actor_Text").transform;
            if (t != null)
            {
                // Places the shared text box at the Actor_Text object and makes that group visible
                // and clickable.
                _storyManager._textBox.SetPosition(t);
                t.GetComponent<CanvasGroup>().alpha = 1;
                t.GetComponent<CanvasGroup>().blocksRaycasts = true;
                t.GetComponent<CanvasGroup>().interactable = true;
            }
        }

        public void SetStartActorMe()
        {
            // The avatar is not set up in the "EditorCharacter" or "RatingScene" scenes, or when
            // no Actors/Me/Me object exists.
            if (SceneManager.GetActiveScene().name != "EditorCharacter")
            {
                if (SceneManager.GetActiveScene().name != "RatingScene")
                {
                    if(GameObject.Find("Actors/Me/Me") != null)
                    { 
                        ActorControl myActor = GameObject.Find("Actors/Me/Me").GetComponent<ActorControl>();
                        myActor.SetHair(GlobalVariables.GetAvatartHairType());
                        myActor.SetHairColor(GlobalVariables.GetAvatartHairColor());
                        myActor.SetHairColor2(GlobalVariables.GetAvatartHairColor2());
                        myActor.SetEyeColor(GlobalVariables.GetAvatartEyeColor().col);
                        myActor.SetEyeColor2(GlobalVariables.GetAvatarEyeColor2().col);
                        myActor.SetSkinColor(GlobalVariables.GetAvatartSkinColor().col);
                        myActor.SetLipsColor(GlobalVariables.GetAvatartLipsColor().col);
                        myActor.SetShadeColor(GlobalVariables.GetAvatarShadeColor().col);
                        myActor.SetEyebrowColor(GlobalVariables.GetAvatarEyebrowColor().col);
                        myActor.SetEarrings(GlobalVariables.GetAvatarEarringTypeKey());
                        myActor.SetNecklace(GlobalVariables.GetAvatarNecklaceTypeKey());
                        myActor.SetGlasses(GlobalVariables.GetAvatarGlassesTypeKey());
                        myActor.SetAccessories(GlobalVariables.GetAvatartHairAccessories());
                        
                        // The saved clothes key is written back to both clothes stores so they
                        // agree before it is applied.
                        string clothes = GlobalVariables.GetAvatartClothesTypeKey();
                        GlobalVariables.SetMyClothes(clothes);
                        GlobalVariables.SetAvatartClothesType(clothes);
                        myActor.SetClothes(clothes);
                        myActor.actorClothesControl.ClothesSettingFunc();

                        //Kosulju
                        string addedClothes = PlayerPrefs.GetString("addedClothes", "6");
                        // An extra garment is added only when the flag is 1; AddRemoveClothes
                        // writes the key and the flag, and the "6" default applies only when no
                        // key was ever saved.
                        int hasAddedClothes = PlayerPrefs.GetInt("hasAddedClothes", 0);
                        if (hasAddedClothes == 1)
                        {
                            myActor.actorClothesControl.AddRemoveClothes(addedClothes, true);
                        }
                    }
                }
            }
        }

        public void CloseAll()
        {
            ShowActor("none");
        }

        /// <summary>
        /// Shows the actor whose key equals name and stops every other actor; a name that is not a
        /// key, such as "none", stops them all. Anima2D actors, which carry an ActorControl, are
        /// framed by camera triggers. Other actors play their own open animation and send the
        /// camera back if an Anima2D actor had it.
        /// </summary>
        public void ShowActor(string name)
        {
            foreach (string actorKey in dicActors.Keys)
            {
                if (name == actorKey)
                {
                    //ovo je za anima aktore :
                    if (dicActors[actorKey].GetComponent<ActorControl>() != null)
                    {
                        // The Anima2D branch shows the actor text group when isTextOnMe is true,
                        // while the other branch does the reverse.
                        if (GlobalVariables.storyBook.dicActorsData[actorKey].isTextOnMe)
                        {
                            _storyManager.actorText.GetComponent<CanvasGroup>().alpha = 1;
                        }
                        else
                        {
                            _storyManager.actorText.GetComponent<CanvasGroup>().alpha = 0;
                        }

                        // The camera moves only when a different actor takes it. For example,
                        // "null" to "Me" gives MoveCameraRight; "Me" to another actor gives
                        // MoveCameraLeft; another actor to "Me" gives MoveCameraRight, and to a
                        // third actor gives MoveCameraRightOld.
                        if (GlobalVariables.actorToShow != actorKey)
                        {
                            string boolTrigger = "Left";
                            if (GlobalVariables.actorToShow != "null")
                            {
                                if (GlobalVariables.actorToShow != "Me")
                                {
                                    if (name == "Me")
                                        boolTrigger = "Right";
                                    else
                                        boolTrigger = "RightOld";
                                }
                                else
                                {
                                    boolTrigger = "Left";
                                }
                            }
                            else
                            {
                                if (actorKey == "Me")
                                    boolTrigger = "Right";
                                else
                                    boolTrigger = "Left";
                            }

                            GlobalVariables.actorToShow = actorKey;
                            actorCamera.GetComponent<Animator>().SetTrigger($"MoveCamera{boolTrigger}");
                        }
                        else
                        {
                            // The same actor is speaking again, so there is no camera move; the
                            // text box scale animation is finished and its scale forced to 1.
                            _storyManager._textBox.AnimScaleFinish();
                            _storyManager._textBox.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                        }
                    }
                    else
                    {
                        if (GlobalVariables.storyBook.dicActorsData.ContainsKey(actorKey) && !GlobalVariables.storyBook.dicActorsData[actorKey].isTextOnMe)
                        {
                            _storyManager.actorText.GetComponent<CanvasGroup>().alpha = 1;
                        }
                        else
                        {
                            _storyManager.actorText.GetComponent<CanvasGroup>().alpha = 0;
                        }
                        // Uses currentActor, which still names the previous actor at this point:
                        // "Me" in actorToShow gives Left, a previous actor other than "Me" gives
                        // RightOld, and the camera is released by setting actorToShow back to
                        // "null".
                        if (GlobalVariables.actorToShow != "null")
                        {
                            string boolTrigger = "Left";
                            if (GlobalVariables.actorToShow == "Me")
                                boolTrigger = "Left";
                            else if (currentActor != "Me")
                                boolTrigger = "RightOld";
                            else
                                boolTrigger = "Left";

                            GlobalVariables.actorToShow = "null";
                            actorCamera.GetComponent<Animator>().SetTrigger($"MoveCamera{boolTrigger}");
                        }

                        bool playAnim = _menuManager.PlayOpenSingleAnimaton(dicActors[actorKey].GetComponent<Animator>());

                        // When no open animation plays, the text box is snapped to full scale,
                        // because nothing else will finish its scale animation.
                        if (!playAnim)
                        {
                            _storyManager._textBox.AnimScaleFinish();
                            _storyManager._textBox.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                        }
                    }
                }
                else
                {
                    _menuManager.PlayStopSingleAnimaton(dicActors[actorKey].GetComponent<Animator>());
                    // Stopped actors also have their extra clock, phone, cloud or bell animators
                    // stopped.
                    AnimationActorStop(dicActors[actorKey].transform);
                }
            }
            currentActor = name;
            // The name label always lives under the "Text" actor, so that key must be in dicActors
            // for any call to succeed.
            GameObject actorName = dicActors["Text"].transform.Find("Name").gameObject;
            // When the actor has story data and the text is not shown on them, the label is hidden
            // and the remembered name is cleared, so the next speaker's label gets the delayed
            // fade-in.
            if (GlobalVariables.storyBook.dicActorsData.ContainsKey(currentActor) && !GlobalVariables.storyBook.dicActorsData[currentActor].isTextOnMe)
            {
                actorName.SetActive(false);
                lastActorName = string.Empty;
            }
            else
            {
                if (name == "Me")
                {
                    name = GlobalVariables.strMyName;
                    // For the "_ar" and "_ir" languages the name is passed through ArabicFixer.Fix
                    // before it goes into the TextMeshPro label.
                    if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
                    {
                        name = ArabicFixer.Fix(name, false, false);
                    }
                    actorName.GetComponentInChildren<TextMeshProUGUI>().text = name;
                }
                else
                {
                    if (GlobalVariables.storyBook.dicActorsData.ContainsKey(currentActor) )
                    {
                        // The localized name is used when one exists for the chosen language;
                        // otherwise the label shows the raw key.
                        if(GlobalVariables.storyBook.dicActorsData[currentActor].dicNames.ContainsKey(LanguageManager.chosenLanguage))
                            name = GlobalVariables.storyBook.dicActorsData[currentActor].dicNames[LanguageManager.chosenLanguage];
                    }
                    if (currentActor == "Puppy")
                        name = GlobalVariables.strDogName;

                    if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
                    {
                        name = ArabicFixer.Fix(name, false, false);
                    }
                    actorName.GetComponentInChildren<TextMeshProUGUI>().text = name;
                }

                if (!firstSetName)
                {
                    lastActorName = actorName.GetComponentInChildren<TextMeshProUGUI>().text;
                    firstSetName = true;
                }

                // A new name hides the label and turns it on again 0.3 seconds later through
                // EnableName; the same name keeps it visible.
                if (lastActorName != actorName.GetComponentInChildren<TextMeshProUGUI>().text)
                {
                    lastActorName = actorName.GetComponentInChildren<TextMeshProUGUI>().text;
                    actorName.SetActive(false);
                    StartCoroutine(EnableName(actorName));
                }
                else
                {
                    actorName.SetActive(true);
                }
            }
            // After CloseAll, "none" has no story data, so it falls through to the label path and
            // ends up as empty text here.
            if (actorName.GetComponentInChildren<TextMeshProUGUI>().text == "none")
                actorName.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty;

            // "Me" puts the background at "Left" with the goRightCenter trigger, narrators or
            // empty lines at "Center", and any other actor at "Right" with goLeftCenter.
            if (currentActor == "Me")
            {
                if (backgroundPosition != "Left")
                {
                    anim_backgound.SetTrigger("goRightCenter");
                }
                backgroundPosition = "Left";
            }
            else if (currentActor == "Narator" || currentActor == "Empty")
            {
                if (backgroundPosition != "Center")
                {
                    anim_backgound.SetTrigger("goCenter");
                }
                backgroundPosition = "Center";
            }
            else
            {
                if (backgroundPosition != "Right")
                {
                    anim_backgound.SetTrigger("goLeftCenter");
                }
                backgroundPosition = "Right";
            }
        }

        IEnumerator EnableName(GameObject actorName)
        {
            yield return new WaitForSeconds(0.3f);
            actorName.SetActive(true);
        }


        IEnumerator Test()
        {
            yield return new WaitForSeconds(0.01f);
            _menuManager.PlayOpenSingleAnimaton(_storyManager._textBox.GetComponent<Animator>()); 
        }

        public void SetActor(Line _line)
        {
            try
            {
                // Only lines whose actor is a key in dicActors are shown; any exception thrown
                // inside is caught and logged with the actor key, so it does not reach the caller.
                if (dicActors.ContainsKey(_line.actor))
                {
                    ShowActor(_line.actor);
                    // Actors whose key contains "Narrator" are shown but get no emotion or talk
                    // state.
                    if (!_line.actor.Contains("Narrator"))
                    {
                        if (GlobalVariables.storyBook.dicActorsData[_line.actor].isAnima2D)
                        {
                            ActorControl actorController = dicActors[_line.actor].GetComponent<ActorControl>();
                            actorController.ChangeEmotion(_line.emotion.ToString());
                            // A line starting with '#' changes the emotion but does not start the
                            // talk animation; an empty line still starts it.
                            if (_line.textLine.Length <= 0 || _line.textLine[0] != '#')
                            {
                                actorController.Talk(true);
                            }
                        }
                        else
                        {
                            // Sprite actors show their emotion on an "emotion" Image child, and
                            // that image is hidden when no sprite exists for the emotion.
                            Sprite sprEmo = GlobalVariables.GetSpriteEmotion(_line.emotion.ToString(), GlobalVariables.storyBook.dicActorsData[_line.actor]);
                            if (sprEmo)
                            {
                                dicActors[_line.actor].transform.Find("emotion").GetComponent<Image>().enabled = true;
                                dicActors[_line.actor].transform.Find("emotion").GetComponent<Image>().sprite = sprEmo;
                            }
                            else
                            {
                                dicActors[_line.actor].transform.Find("emotion").GetComponent<Image>().enabled = false;
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("Ne postoji actor : -" + _line.actor + "-");
                }
            }
            catch
            {
                Debug.LogError("GLUMAC GRESAN: " + _line.actor);
            }
        }

        public void CurrentActorStopTalk()
        {
            try
            {
                // Only Anima2D actors stop talking. When currentActor has no story data, for
                // example "none", the dictionary lookup throws and only the log line runs.
                if (GlobalVariables.storyBook.dicActorsData[currentActor].isAnima2D)
                {
                    ActorControl actorController = dicActors[currentActor].GetComponent<ActorControl>();
                    actorController.Talk(false);
                }
            }
            catch
            {
                Debug.LogError("GLUMAC Talk: " + currentActor);
            }

        }

        /// <summary>
        /// Returns null rather than throwing for an unknown key.
        /// </summary>
        public GameObject GetActor(string name)
        {
            if (dicActors.ContainsKey(name))
            {
                return dicActors[name];
            }
            else
            {
                return null;
            }
        }

        public GameObject GetCurrentActor()
        {
            return GetActor(currentActor);
        }

        /// <summary>
        /// Expects a "Text" actor and leaves its canvas group fully visible and interactive before
        /// returning it.
        /// </summary>
        public GameObject GetActorForTextBox()
        {
            GameObject gm = GetActor("Text");
            gm.GetComponent<CanvasGroup>().alpha = 1;
            gm.GetComponent<CanvasGroup>().blocksRaycasts = true;
            gm.GetComponent<CanvasGroup>().interactable = true;
            return gm;
        }
        public void BackgroundSet(string name)
        {
            // The side comes from the tag on CanvasBack, not from name, which is used only in the
            // error log. A trigger fires only when the animator is not already in the matching
            // state, and backgroundPosition is not updated here.
            switch (GameObject.Find("CanvasBack").tag)
            {
                case "Center":
                    if (!anim_backgound.GetCurrentAnimatorStateInfo(0).IsName("Center"))
                    {
                        anim_backgound.SetTrigger("goCenter");
                    }
                    break;
                case "Left":
                    if (!anim_backgound.GetCurrentAnimatorStateInfo(0).IsName("CenterToLeft"))
                    {
                        anim_backgound.SetTrigger("goLeftCenter");
                    }
                    break;
                case "Right":
                    if (!anim_backgound.GetCurrentAnimatorStateInfo(0).IsName("CenterToRight"))
                    {
                        anim_backgound.SetTrigger("goRightCenter");
                    }
                    break;
                default:
                    Debug.LogError("BackgroundSet - invalid TAG : " + name);
                    break;
            }

        }

        /// <summary>
        /// Offsets the actor's current x by pomeraj, so calls add up: x 100 moved by -20 then -20
        /// ends at 60. An unknown actorName throws KeyNotFoundException.
        /// </summary>
        public void MoveActor(string actorName, float pomeraj)
        {
            Transform t = dicActors[actorName].transform;

            if (transform != null)
            {
                t.localPosition = new Vector3(t.localPosition.x + pomeraj, t.localPosition.y, t.localPosition.z);
            }
            else
            {
                Debug.LogError("MoveActor( " + actorName + ", " + pomeraj + ")");
            }
        }

        /// <summary>
        /// Delegates to the actor's ActorControl, so the actor must be an Anima2D actor.
        /// </summary>
        public void ResetLocalPosition(string actorName)
        {
            Transform t = dicActors[actorName].transform;

            if (transform != null)
            {
                t.GetComponent<ActorControl>().ResetLocalPosition();
            }
            else
            {
                Debug.LogError("ResetLocalPosition( " + actorName + ")");
            }
        }

        /// <summary>
        /// Applies only to "Me"; any other actorName is ignored. Both stored clothes keys are
        /// updated so that SetStartActorMe applies the same clothes next time.
        /// </summary>
        public void ChangeClothes(string typeClothe, string actorName)
        {
            if (actorName == "Me")
            {
                ActorControl myActor = GameObject.Find("Actors/Me/Me").GetComponent<ActorControl>();
                myActor.actorClothesControl.ChangeClothes(typeClothe);

                GlobalVariables.SetMyClothes(typeClothe);
                GlobalVariables.SetAvatartClothesType(typeClothe);
            }
        }

        /// <summary>
        /// Saves the extra garment to PlayerPrefs so that SetStartActorMe restores it. Removing
        /// clears only the flag and leaves the last key in place.
        /// </summary>
        public void AddRemoveClothes(string typeClothe, bool add)
        {
            ActorControl myActor = GameObject.Find("Actors/Me/Me").GetComponent<ActorControl>();
            if (myActor != null)
            {
                myActor.actorClothesControl.AddRemoveClothes(typeClothe, add);

                if (add)
                {
                    PlayerPrefs.SetString("addedClothes", typeClothe);
                    PlayerPrefs.SetInt("hasAddedClothes", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("hasAddedClothes", 0);
                }

                PlayerPrefs.Save();
            }
        }

        public void ChangeHairStyle(string typeHair, string actorName)
        {
            // The key is the value from GlobalEnum.GetEnumType plus one as text; for example, 2
            // becomes hair key "3".
            int i = GlobalEnum.GetEnumType(typeHair, typeof(GlobalEnum.HairType)) + 1;
            ActorControl anima2D = dicActors[actorName].GetComponent<ActorControl>();
            anima2D.SetHair(GlobalVariables.storyBook.GetHairType(i.ToString()));
        }

        /*ANIMACIJE*/

        public void AnimationActor(Transform currActor)
        {
            if (GlobalVariables.strAnimActor != "none")
            {
                if (GlobalVariables.strAnimActor == "SMSnotif" && currActor.name.Contains("SMS"))
                {
                    currActor.Find("Phone").GetComponent<Animator>().SetTrigger("notification");
                }
                else if (GlobalVariables.strAnimActor == "SMSopen" && currActor.name.Contains("SMS"))
                {
                    currActor.Find("Phone").GetComponent<Animator>().SetTrigger("open");
                }
                else if (GlobalVariables.strAnimActor == "SMSMe" && currActor.name.Contains("Chat"))
                {
                    currActor.Find("Phone").GetComponent<SMSManager>().AddMessage(true);
                }
                else if (GlobalVariables.strAnimActor == "SMSOther" && currActor.name.Contains("Chat"))
                {
                    currActor.Find("Phone").GetComponent<SMSManager>().AddMessage(false);
                }
                else if (GlobalVariables.strAnimActor == "InCall" && (currActor.name.Contains("Phone") || currActor.name.Contains("phone")))
                {
                    currActor.Find("Phone").GetComponent<PhoneManager>().InCall(true);
                }
                else if (GlobalVariables.strAnimActor == "Call" && (currActor.name.Contains("Phone") || currActor.name.Contains("phone")))
                {
                    currActor.Find("Phone").GetComponent<PhoneManager>().InCall(false);
                }
                else if (GlobalVariables.strAnimActor == "Phone" && currActor.name.Contains("Phone"))
                {
                    _menuManager.PlayOpenSingleAnimaton(currActor.Find("Phone").GetComponent<Animator>());
                }
                else if (GlobalVariables.strAnimActor == "LaylaMaramaOn")
                {
                    dicActors["Layla"].transform.Find("AnimaHolder/Layla/Sprites/LaylaScarf").GetComponent<SkinnedMeshRenderer>().enabled = true;
                }
                else if (GlobalVariables.strAnimActor == "LaylaMaramaOff")
                {
                    dicActors["Layla"].transform.Find("AnimaHolder/Layla/Sprites/LaylaScarf").GetComponent<SkinnedMeshRenderer>().enabled = false;
                }
                else if (GlobalVariables.strAnimActor == "Money" && currActor.name == "Actor_Ana")
                {
                    currActor.Find("Money").GetComponent<ParticleSystem>().Stop();
                    currActor.Find("Money").GetComponent<ParticleSystem>().Play();
                }
                else
                    Debug.LogError("Neodgovarajuci format funkcije : " + GlobalVariables.strAnimActor + " - za Glumca: " + currActor.name);

                // The command is cleared even when nothing matched, so each command is tried at
                // most once.
                GlobalVariables.strAnimActor = "none";
            }
            else
            {
                Debug.Log("Neman dodatnih animacija.");
            }
        }

        public void AnimationActorCurrActor()
        {
            // Throws when currentActor is not in dicActors, because GetActor then returns null.
            AnimationActor(GetCurrentActor().transform);
        }

        /// <summary>
        /// Actors not named here have no extra animator to stop.
        /// </summary>
        private void AnimationActorStop(Transform currActor)
        {
            if (currActor.name == "Actor_Narator_Clock")
            {
                _menuManager.PlayStopSingleAnimaton(currActor.Find("HolderTexBox/Image/Shadow/Clock").GetComponent<Animator>());
            }
            else if (currActor.name.Contains("Phone"))
            {
                _menuManager.PlayStopSingleAnimaton(currActor.Find("Phone").GetComponent<Animator>());
            }
            else if (currActor.name == "Actor_Me")
            {
                _menuManager.PlayStopSingleAnimaton(currActor.Find("HolderTexBox/Cloud").GetComponent<Animator>());
            }
            else if (currActor.name == "Actor_Narator_SchoolBell")
            {
                _menuManager.PlayStopSingleAnimaton(currActor.Find("HolderTexBox/Image/Shadow").GetComponent<Animator>());
            }
            else
            {
            }
        }

        /// <summary>
        /// Sets the clock hands on the current actor's clock. For 3:30, child "mala" turns 360 - 30
        /// * 3.5 = 255 degrees and "velika" turns 360 - 6 * 30 = 180 degrees.
        /// </summary>
        public void ClockSet(int h, int min)
        {
            Transform t = GetCurrentActor().transform;
            Transform clock = t.Find("HolderTexBox/Image/Shadow/Clock");
            if (clock == null)
            {
                // If the current actor has no clock, the running clock coroutine stops, so the
                // animation ends once the speaker changes.
                StopCoroutine("AnimaClock");
                return;
            }
            RectTransform r = clock.Find("mala").GetComponent<RectTransform>();

            // The rotation is reset before Rotate because Rotate adds to the current angle.
            r.localRotation = new Quaternion(0, 0, 0, 0);
            r.Rotate(new Vector3(0, 0, 360f - 360f / 12f * (h + min / 60f)));

            r = clock.Find("velika").GetComponent<RectTransform>();
            r.localRotation = new Quaternion(0, 0, 0, 0);
            r.Rotate(new Vector3(0, 0, 360f - 360f / 60f * min));
        }

        public void AnimationClock(bool onOff)
        {
            animaH = 0;
            animaMin = 0;
            // Stopping by name matches the string form used to start the coroutine, so the clock
            // always restarts from 0:00 instead of running twice.
            StopCoroutine("AnimaClock");
            if (onOff)
            {
                StartCoroutine("AnimaClock");
            }
        }

        IEnumerator AnimaClock()
        {
            ClockSet(animaH, animaMin);

            // The clock shows 0:00 for one frame before it starts advancing.
            yield return null;

            // Advances one minute per step until 40 hours have passed, which is 2400 steps, each
            // waiting at least 0.005 seconds.
            while (animaH < 40)
            {
                animaMin++;
                if (animaMin == 60)
                {
                    animaH++;
                    animaMin = 0;
                }
                ClockSet(animaH, animaMin);
                yield return new WaitForSeconds(0.005f);
            }
        }

        public void FinishAnimationClock()
        {
            // Moves the BlackCoverChoiceser panel to anchored position (0, 2000), far above its
            // anchor.
            GameObject blackCover = GameObject.Find("Talk").transform.Find("BlackCoverChoiceser").gameObject;
            blackCover.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 2000);
        }

        /*Kissing*/

        public void KissAnimation(string actor, string animMode)
        {
            this.actor = actor;
            this.animMode = animMode;
            if (animMode == "Move")
            {
                KissAnimation();
                this.actor = "none";
                this.animMode = "none";
            }
        }

        public void CheckFinishChoiceser()
        {
            // Runs and clears any stored kiss effect; it does nothing when no effect is waiting.
            if (actor != "none")
            {
                KissAnimation();
                actor = "none";
                animMode = "none";
            }
        }

        public void KissAnimation()
        {
            switch (animMode)
            {
                case "Move":
                    // Transform.Find can reach the inactive Me_ object, while the GameObject.Find
                    // calls in the other cases find only active objects, so "Move" must have run
                    // first.
                    GameObject.Find("Canvas/Panel/Talk").transform.Find("Me_" + actor).gameObject.SetActive(true);
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).transform.SetAsLastSibling();
                    break;

                case "Kiss":
                    // The Animator "mode" values are 1 for Kiss, 3 for Push and 2 for Slap. Each
                    // case then brings the object to the front, and an unknown mode does nothing.
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).GetComponent<Animator>().SetInteger("mode", 1);
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).transform.SetAsLastSibling();
                    break;

                case "Push":
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).GetComponent<Animator>().SetInteger("mode", 3);
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).transform.SetAsLastSibling();
                    break;

                case "Slap":
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).GetComponent<Animator>().SetInteger("mode", 2);
                    GameObject.Find("Canvas/Panel/Talk/Me_" + actor).transform.SetAsLastSibling();
                    break;
            }
        }

        public void ShowCurrentActor(bool isShow)
        {
            // true brings back the actor saved by the last false call (nothing, if none was
            // saved), puts the text box back and clears it. It then sends the first Me_ overlay
            // found to the back, or hides the flower overlay if neither exists.
            if (isShow)
            {
                ShowActor(lastShowActor);
                _storyManager._textBox.SetPosition(GetActorForTextBox().transform);
                _storyManager._textBox.SetText(string.Empty);
                if (GameObject.Find("Canvas/Panel/Talk/Me_Steven") != null)
                {
                    GameObject.Find("Canvas/Panel/Talk/Me_Steven").transform.SetAsFirstSibling();
                }
                else if (GameObject.Find("Canvas/Panel/Talk/Me_Michael") != null)
                {
                    GameObject.Find("Canvas/Panel/Talk/Me_Michael").transform.SetAsFirstSibling();
                }
                else
                {
                    GameObject.Find("Canvas/Panel/Talk/Flower_Pedro").SetActive(false);
                }
            }
            else
            {

                // Saves the speaker, parents the text box to the Text actor's PositionTexBox at
                // zero offset, clears it and hides every actor.
                lastShowActor = currentActor;
                _storyManager._textBox.transform.SetParent(GetActorForTextBox().transform.Find("HolderTexBox/PositionTexBox"));
                _storyManager._textBox.transform.SetAsLastSibling();
                _storyManager._textBox.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                _storyManager._textBox.SetText(string.Empty);
                CloseAll();
            }
        }



        /// <summary>
        /// Stores actor and mode in the shared kiss fields and shows the flower overlay at once;
        /// the mode is not read here.
        /// </summary>
        public void FlowerAnimation(string actor, string animMode)
        {
            this.actor = actor;
            this.animMode = animMode;
            FlowerAnimation();
        }

        public void FlowerAnimation()
        {
            // Transform.Find is used so the inactive Flower_ object can be found and turned on
            // before it is brought to the front.
            GameObject.Find("Canvas/Panel/Talk").transform.Find("Flower_" + actor).gameObject.SetActive(true);
            GameObject.Find("Canvas/Panel/Talk/Flower_" + actor).transform.SetAsLastSibling();
        }

        public void SetBowMe(string active)
        {
            // Passes the string straight to ActorControl; the object must exist at Actors/Me/Me.
            ActorControl myActor = GameObject.Find("Actors/Me/Me").GetComponent<ActorControl>();
            myActor.SetMeBowWepon(active);
        }

        public void SetHelmetHiro(string active)
        {
            // Passes the string straight to ActorControl on the object found at Actors/Hiro/Hiro.
            ActorControl myActor = GameObject.Find("Actors/Hiro/Hiro").GetComponent<ActorControl>();
            myActor.SetHiroHelmet(active);
        }
    }
}
