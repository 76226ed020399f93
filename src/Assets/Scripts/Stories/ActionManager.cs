/*
 * Runs one parsed story action. The function name picks a case, and the string parameters are
 * converted to int, float or bool where needed. Each call goes to StoryManager, ActorManager,
 * GlobalVariables or a scene singleton. Both managers are taken in Awake from this same
 * GameObject, so they must sit beside ActionManager, and Awake must run before DoAction. An
 * unknown name only logs an error.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Blog
{
    public class ActionManager : MonoBehaviour
    {
        private StoryManager _storyManager;
        private ActorManager _actorManager;

        private void Awake()
        {
            _storyManager = GetComponent<StoryManager>();
            _actorManager = GetComponent<ActorManager>();
        }

        //action="Ime_param_param#Ime2_param", ime akcije je ime funkcije koja se poziva
        public void DoAction(ActionStory action)
        {
            // Each case reads p by index, so an action with fewer parameters than its case reads
            // throws ArgumentOutOfRangeException.
            List<string> p = action.listParameter;
            switch (action.function)
            {
                case "SetTitle":
                    // SetTitle needs two integer parameters; int.Parse throws FormatException on
                    // anything else.
                    GlobalVariables.SetNewBlog(int.Parse(p[0]), int.Parse(p[1]));
                    break;
                case "AnalitcStoryItem":
                    // The analytics event name is the function name plus every parameter, joined
                    // with "_". For example, parameters ["ch1", "intro"] give
                    // "AnalitcStoryItem_ch1_intro".
                    ZenvirixCMS.Instance.FlurryEvent(action.function + "_" + string.Join("_", p));
                    break;

                //StoryManager
                case "ShowChapterName":
                    _storyManager.ShowChapterName();
                    break;
                case "BallAnimation":
                    _storyManager.BallAnimation(p[0]);
                    break;
                case "BallSetActive":
                    _storyManager.BallSetActive(p[0]);
                    break;
                case "PaperAnimation":
                    _storyManager.PaperAnimation();
                    break;
                case "PhotoAnimation":
                    _storyManager.PhotoAnimation();
                    break;
                case "FoundItem":
                    _storyManager.FoundItem();
                    break;
                case "FoundItem2":
                    _storyManager.FoundItem2();
                    break;
                case "UnconsciousAnimation":
                    _storyManager.UnconsciousAnimation();
                    break;
                case "MomentAnimation":
                    _storyManager.MomentAnimation();
                    break;
                case "MomentAnimationStay":
                    _storyManager.MomentAnimationStay(p[0]);
                    break;
                case "MomentAnimationShare":
                    _storyManager.MomentAnimationShare();
                    break;
                case "ParticleOn":
                    _storyManager.ParticleOn(p[0]);
                    break;
                case "MiniGame":
                    _storyManager.MiniGame(p[0]);
                    break;
                case "Sentinel":
                    _storyManager.Sentinel(p[0]);
                    break;
                case "ShowItem":
                    _storyManager.ShowItem(p[0], p[1]);
                    break;

                //ActorManager
                case "BackgroundSet":
                    _actorManager.BackgroundSet(p[0]);
                    break;
                case "MoveActor":
                    // InvariantCulture makes "0.5" parse as 0.5 whatever the device locale; a
                    // comma-decimal culture would otherwise read it differently.
                    _actorManager.MoveActor(p[0], float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "ResetLocalPosition":
                    _actorManager.ResetLocalPosition(p[0]);
                    break;
                case "ChangeClothes":
                    _actorManager.ChangeClothes(p[0], p[1]);
                    break;
                case "AddRemoveClothes":
                    // bool.Parse accepts "true" or "false" in any letter case, with surrounding
                    // whitespace; any other text throws FormatException.
                    _actorManager.AddRemoveClothes(p[0], bool.Parse(p[1]));
                    break;
                case "ChangeHairStyle":
                    _actorManager.ChangeHairStyle(p[0], p[1]);
                    break;
                case "ClockSet":
                    _actorManager.ClockSet(int.Parse(p[0]), int.Parse(p[1]));
                    break;
                case "AnimationClock":
                    _actorManager.AnimationClock(bool.Parse(p[0]));
                    break;
                case "FinishAnimationClock":
                    _actorManager.FinishAnimationClock();
                    break;
                case "KissAnimation":
                    _actorManager.KissAnimation(p[0], p[1]);
                    break;
                case "FlowerAnimation":
                    _actorManager.FlowerAnimation(p[0], p[1]);
                    break;
                case "SetBowMe":
                    _actorManager.SetBowMe(p[0]);
                    break;
                case "SetHelmetHiro":
                    _actorManager.SetHelmetHiro(p[0]);
                    break;
                case "AnimationActorCurrActor":
                    // The actor name goes to AnimationActorCurrActor through the static
                    // GlobalVariables.strAnimActor, so it must be set before the call.
                    GlobalVariables.strAnimActor = p[0];
                    _actorManager.AnimationActorCurrActor();
                    break;

                //GlobalVariables
                case "SetNextScene":
                    // Joining the parameters with "_" rebuilds a scene name that was split on
                    // underscores, so ["scene", "4a"] becomes "scene_4a".
                    GlobalVariables.SetNextScene(string.Join("_", p));
                    break;
                case "SetFinished":
                    GlobalVariables.SetFinished(p[0]);
                    break;
                case "SetWeponBowOnMe":
                    GlobalVariables.SetWeponBowOnMe(p[0]);
                    break;
                case "SetMyClothes":
                    GlobalVariables.SetMyClothes(p[0]);
                    break;
                case "AddQuestScore":
                    GlobalVariables.AddQuestScore();
                    break;

                case "ShowEditorButton":
                    // Finds the object named Canvas on every call to reach its ScenaControler.
                    GameObject.Find("Canvas").GetComponent<ScenaControler>().ShowEditorButton(p[0]);
                    break;
                case "SoundAction":
                    SoundManager.instance.SoundAction(p[0]);
                    break;
                case "MasterVolume":
                    SoundManager.instance.MasterVolume(p[0]);
                    break;
                case "StartGlitching":
                    TemporaryGlitch.instance.StartGlitching();
                    break;
                case "Zoom":
                    // FindObjectOfType returns the first active CameraController it finds in the
                    // loaded scenes.
                    FindObjectOfType<CameraController>().Zoom(bool.Parse(p[0]));
                    break;

                default:
                    // An unknown or misspelled function name only logs this error; nothing else
                    // happens for that action.
                    Debug.LogError("Nepostojeca akcija: " + action.function);
                    break;
            }
        }
    }
}
