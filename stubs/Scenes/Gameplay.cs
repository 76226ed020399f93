// Stand-in for the Unity scene "Gameplay": the objects, components, fields, listeners and animation events its scripts use.
using System.Collections.Generic;
using Blog;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static class Gameplay
    {
        public static void Build()
        {
            // cameras: the actor camera's moves end in CameraOutActor; CameraController zooms it
            var mainCamera = Kit.Obj("Main Camera").AddComponent<Camera>();
            mainCamera.gameObject.tag = "MainCamera";
            var actorCameraGo = Kit.Obj("Actor Camera");
            var actorCamera = actorCameraGo.AddComponent<Camera>();
            var cameraAnim = actorCameraGo.AddComponent<Animator>();
            foreach (var move in new[] { "MoveCameraLeft", "MoveCameraRight", "MoveCameraRightOld" })
                cameraAnim.AddClip(move, null, move, 0.3f, "CameraOutActor");
            actorCameraGo.AddComponent<AnimationEventController>();
            Kit.Add<CameraController>(actorCameraGo, "cam", actorCamera, "zoomInPos", new Vector3(0, 2, 0), "zoomInFoV", 40f, "zoomSpeed", 2f);
            var actors = Kit.Obj("Actors");

            // the background canvas: SceneCreator puts the scene's background "Panel" in it
            var canvasBack = Kit.Obj("CanvasBack");
            canvasBack.tag = "Center";
            Kit.Add<TemporaryGlitch>(canvasBack, "background", canvasBack.AddComponent<Image>(), "glitchMaterial", new Material((Shader)null));

            var canvas = Kit.Obj("Canvas");
            var panel = Kit.Obj(canvas, "Panel");
            var talk = Kit.Obj(panel, "Talk");
            Kit.Obj(talk, "BlackCoverChoiceser");

            // the text box holder: the text box sits in its HolderTexBox/PositionTexBox
            var actorText = Kit.Obj(talk, "Actor_Text");
            actorText.AddComponent<CanvasGroup>();
            actorText.AddComponent<Animator>();
            Kit.Tmp(actorText.transform, "Name");          // the speaker's name (ActorManager)
            Kit.Tmp(actorText.transform, "Name/Text");     // its colour (TextBox)
            Kit.Image(actorText.transform, "HolderTexBox/Image", false);
            Kit.Image(actorText.transform, "HolderTexBox/Cloud", false);
            Kit.Image(actorText.transform, "HolderTexBox/ImageNarator", false);
            Kit.Obj(actorText, "HolderTexBox/PositionTexBox");
            Kit.Image(actorText.transform, "HolderTexBox/Arrow", false);

            // the actors drawn on the canvas: opening one ends in ActorFinishRightToLeft (the text starts)
            CanvasActor(talk, "Actor_Narrator");
            var clockActor = CanvasActor(talk, "Actor_Narator_Clock");
            Kit.Image(clockActor.transform, "emotion");
            var clock = Kit.Image(clockActor.transform, "HolderTexBox/Image/Shadow/Clock").gameObject;
            clock.AddComponent<Animator>();
            Kit.Image(clock.transform, "mala");
            Kit.Image(clock.transform, "velika");
            var chat = CanvasActor(talk, "Actor_Chat_Sms");
            Kit.Image(chat.transform, "emotion");
            var phone = Kit.Obj(chat, "Phone");
            var messages = Kit.Obj(phone, "Messages");
            var bubbleMe = Engine.BuildAsset(() => Bubble("MessageMe"));
            var bubbleOther = Engine.BuildAsset(() => Bubble("MessageOther"));
            Kit.Add<SMSManager>(phone, "messageApp", messages.transform, "meMessage", bubbleMe, "otherMessage", bubbleOther,
                "messageAppView", messages.AddComponent<ScrollRect>());
            var actorHolder = Kit.Obj(talk, "ActorHolder");
            Kit.Obj(talk, "PrologHolder");

            // what the story actions show (found by path, so present while the action runs)
            var chapterName = Kit.Obj(talk, "ChapterName");
            Kit.Tmp(chapterName.transform, "Holder/Text");
            var ball = Kit.Obj(talk, "BasketballMoving/Ball");
            ball.AddComponent<Image>();
            ball.AddComponent<Animator>().AddClip("Fly", true, "Fly", 1f).AddClip("Catch", true, "Catch", 1f);
            foreach (var item in new[] { "PaperFlaying", "FoundPhoto", "FoundItem", "FoundItem2", "Unconscious", "MomentShare", "Flower_Steven" })
                Kit.Image(talk.transform, item);
            // the kiss (mode 1) and the slap (mode 2) hide the actors while they play, then show them again
            var kiss = Kit.Image(talk.transform, "Me_Steven").gameObject;
            var kissAnim = kiss.AddComponent<Animator>();
            foreach (var (mode, state) in new[] { (1, "Kiss"), (2, "Slap") })
                kissAnim.AddClip("mode", mode, state, 0.1f, "SetActiveCurrentActor", 0).AddClip("mode", mode, null, 1.5f, "SetActiveCurrentActor", 1);
            kiss.AddComponent<AnimationEventController>();
            var particle = Kit.Obj(talk, "Particle/Particle System").AddComponent<ParticleSystem>();
            particle.emission.enabled = false;

            // the mini game: Fire, the particles run out, MiniGameFinished taps Next
            var miniGame = Kit.Obj(talk, "MiniGame");
            miniGame.AddComponent<Animator>();
            Kit.Image(miniGame.transform, "Boar").gameObject.AddComponent<Animator>().AddClip("isKilled", true, "Killed", 1f);
            Kit.Image(miniGame.transform, "Bear").gameObject.AddComponent<Animator>().AddClip("isKilled", true, "Killed", 1f);
            foreach (var path in new[] { "Particle System", "Particle System/Particle System" })
            {
                var fire = Kit.Obj(miniGame, path).AddComponent<ParticleSystem>();
                fire.loop = false;
                fire.duration = 1.5f;
            }
            var mini = miniGame.AddComponent<MiniGameInScene>();
            Kit.Button(miniGame.transform, "ButtonFire", mini.Fire);

            // the text box (its scale-in ends in AnimScaleFinish) and the buttons beside it
            var textBoxGo = Kit.Obj(talk, "TextBox");
            textBoxGo.AddComponent<Animator>().AddClip("IsOpen", true, "Open", 0.3f, "AnimScaleFinish");
            Kit.Tmp(textBoxGo.transform, "Text");
            var textBox = Kit.Add<TextBox>(textBoxGo, "colTextStart", Color.black);
            Kit.Button(talk.transform, "ButtonEOL", textBox.EndOfLine);
            var next = Kit.Button(talk.transform, "ButtonNext", textBox.Next);

            // the story's managers on "Aplikacija"
            var app = Kit.Obj("Aplikacija");
            app.AddComponent<Aplikacija>();
            var storyManager = app.AddComponent<StoryManager>();
            var actorManager = app.AddComponent<ActorManager>();
            app.AddComponent<ActionManager>();

            // the choice panels: opening calls ChoiserAnima(1) and AnswerShow(i); closing ChoiserAnima(2) and ChoiceserFinish
            storyManager.choiceser = ChoicePanel(talk, "Choiceser", storyManager, false, out storyManager.listBtnAnswers);
            storyManager.choiceserQuest = ChoicePanel(talk, "ChoiceserQuest", storyManager, true, out storyManager.listBtnAnswersQuest);

            // the moment holder ("Moment"): a moment plays, then its clip calls AnimationEndEvent
            var momentGo = Kit.Obj(panel, "Moment");
            var momentHolder = Kit.Obj(momentGo, "Holder");
            var moments = Kit.Add<MomentHolder>(momentGo, "enableNextLine", next.gameObject,
                "continueStory", Kit.Obj(momentGo, "ContinueStory", false),
                "maskObject", Kit.Image(momentGo.transform, "Mask", false).gameObject,
                "preMomentImage", Kit.Obj(momentGo, "PreMoment", false),
                "timeForPreMomentImage", 0.5f, "actorCamera", actorCamera, "mainCamera", mainCamera);
            moments.preMomentImage.AddComponent<RawImage>();
            var momentFrame = Kit.Obj(panel, "MomentFrame");

            // the cover: closing ends in GoToNextScene; the buttons that leave the story
            var coverAnim = Kit.Cover(canvas.transform);
            canvas.AddComponent<MenuManager>();
            var scena = canvas.AddComponent<ScenaControler>();
            var home = Kit.Button(panel.transform, "ButtonMainMenu", scena.GoToHome);
            Kit.Button(panel.transform, "ButtonBlog", scena.GoToBlog);
            scena.editorButton = Kit.Button(panel.transform, "ButtonEditor", scena.GoToEditorCharacter, false).gameObject;
            Kit.Add<EscapeButton>(canvas, "btnHome", home);
            var music = canvas.AddComponent<BackgroundMusicSwitcher>();

            var creator = Kit.Obj("SceneCreator");
            Kit.Add<SceneCreator>(creator, "allScenes", Engine.BuildAsset(Chapters), "momentHolderScript", moments,
                "musicSwitcher", music, "actorManager", actorManager, "storyManager", storyManager, "transitionCover", coverAnim,
                "actorHolder", actors.transform, "momentHolder", momentHolder.transform,
                "canvasActorHolder", (RectTransform)actorHolder.transform, "prologHolder", (RectTransform)talk.transform.Find("PrologHolder"),
                "backgroundHolder", (RectTransform)canvasBack.transform, "emptyGameObject", Engine.BuildAsset(() => new GameObject("Empty")),
                "momentFrame", momentFrame);
        }

        /// <summary>The choice panel's closing clip takes its answers off the screen (a clip that animates their active state).</summary>
        public class ChoiceClip : MonoBehaviour
        {
            void AnswersOut()
            {
                foreach (Transform answer in transform) if (answer.GetComponent<Button>() != null) answer.gameObject.SetActive(false);
            }
        }

        static GameObject CanvasActor(GameObject parent, string name)
        {
            var go = Kit.Obj(parent, name);
            go.AddComponent<Animator>().AddClip("IsOpen", true, "Open", 0.3f, "ActorFinishRightToLeft");
            go.AddComponent<AnimationEventController>();
            return go;
        }

        static GameObject Bubble(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<Image>();
            go.AddComponent<Message>();
            return go;
        }

        static GameObject ChoicePanel(GameObject talk, string name, StoryManager storyManager, bool quest, out List<GameObject> answers)
        {
            var panel = Kit.Obj(talk, name);
            Kit.Obj(panel, "TextHolder/PositionTexBox");
            var anim = panel.AddComponent<Animator>();
            anim.AddClip("IsOpen", true, "Open", 0.3f, "ChoiserAnima", 1).AddClip("IsOpen", false, "Close", 0.1f, "ChoiserAnima", 2)
                .AddClip("IsOpen", false, null, 0.5f, "ChoiceserFinish").AddClip("IsOpen", false, null, 0.5f, "AnswersOut");
            panel.AddComponent<AnimationEventController>();
            panel.AddComponent<ChoiceClip>();
            answers = new List<GameObject>();
            for (int i = 0; i < 4; i++)
            {
                Button b = null;
                b = Kit.Button(panel.transform, "Answer" + i, () =>
                {
                    if (quest) storyManager.ChoseAnswerQuest(b.gameObject);
                    else storyManager.ChoseAnswer(b.gameObject);
                }, false);
                b.gameObject.AddComponent<Animator>();
                Kit.Tmp(b.transform, "Text");
                anim.AddClip("IsOpen", true, null, 0.4f + 0.2f * i, "AnswerShow", i);
                answers.Add(b.gameObject);
            }
            return panel;
        }

        /// <summary>SceneCreator's SceneContainer assets, one per chapter of StoryBook.xml (by index), a Scene per story scene.</summary>
        static SceneContainer[] Chapters()
        {
            var actors = ScriptableObject.CreateInstance<Actors>();
            actors.allActors = new List<ActorContainer>();
            foreach (var name in new[] { "Me", "Steven", "Hiro" })
            {
                var c = ScriptableObject.CreateInstance<ActorContainer>();
                c.name = name;
                c.actor = new List<GameObject> { ActorPrefab.Build(name) };
                actors.allActors.Add(c);
            }
            var music = new[] { "MainTheme", "RomanticMood", "TenseMood", "HappyMemories", "MainTheme" };
            var chapters = new[] { new[] { "scene_1", "scene_2" }, new[] { "scene_3", "scene_4a", "scene_4b" }, new[] { "scene_5", "scene_6" },
                new[] { "scene_7" }, new[] { "scene_8" } };
            var list = new List<SceneContainer>();
            for (int c = 0; c < chapters.Length; c++)
            {
                var chapter = ScriptableObject.CreateInstance<SceneContainer>();
                chapter.allActors = actors;
                chapter.backgrounds = Objects(Background());
                chapter.prologs = Objects(Prolog());
                chapter.canvasActors = Objects(Kit.Image(null, "ShowItem_Phone").gameObject);
                chapter.moments = Objects(Moment());
                chapter.audios = ScriptableObject.CreateInstance<AudioClipContainer>();
                chapter.audios.audio = new List<AudioClip> { Resources.Load<AudioClip>("Blog/Audio/" + music[c]) };
                foreach (var sceneName in chapters[c])
                {
                    chapter.AddScene(sceneName);
                    var scene = chapter.scenes[chapter.scenes.Count - 1];
                    foreach (var a in scene.actors) a.name = a.actorContainer.name;
                    scene.selectedCanvasActors = new List<int>();
                    scene.selectedMoments = new List<SceneContainer.Moment>();
                    if (sceneName == "scene_3") scene.hasProlog = true;
                    if (sceneName == "scene_5") scene.selectedCanvasActors.Add(0);
                    if (sceneName == "scene_6")
                    {
                        scene.hasMoments = true;
                        scene.selectedMoments.Add(new SceneContainer.Moment());
                    }
                }
                list.Add(chapter);
            }
            return list.ToArray();
        }

        static ObjectContainer Objects(params GameObject[] objects)
        {
            var container = ScriptableObject.CreateInstance<ObjectContainer>();
            container.objects = new List<GameObject>(objects);
            return container;
        }

        static GameObject Background()
        {
            var panel = new GameObject("Panel");
            var background = Kit.Obj(panel, "Background");
            background.AddComponent<Animator>().AddClip(null, null, "Center", 0f)
                .AddClip("goCenter", true, "Center", 1f).AddClip("goLeftCenter", true, "CenterToLeft", 1f).AddClip("goRightCenter", true, "CenterToRight", 1f);
            Kit.Image(background.transform, "Image1");
            Kit.Image(background.transform, "Image1/Sentinel1");
            Kit.Image(background.transform, "Image1/Sentinel2");
            return panel;
        }

        static GameObject Prolog()
        {
            var prolog = new GameObject("BackgroundProlog");
            prolog.AddComponent<Image>();
            prolog.AddComponent<Animator>().AddClip(null, null, "Prolog", 4f, "PrologFinished");
            prolog.AddComponent<AnimationEventController>();
            return prolog;
        }

        static GameObject Moment()
        {
            var moment = Kit.Image(null, "Moment_1", false).gameObject;
            moment.AddComponent<Animator>().AddClip(null, null, "Moment", 2f, "AnimationEndEvent");
            Kit.Add<MomentsSounds>(moment, "audioInOrder", new AudioClip[0], "spriteMesh", new Anima2D.SpriteMeshInstance[0], "spriteRenderer", new SpriteRenderer[0]);
            return moment;
        }
    }
}
