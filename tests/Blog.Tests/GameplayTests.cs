/*
 * Drives the story scene through Host with clicks by object path and checks what Host.Look lists:
 * typed lines, speaker names, choices, story actions, music and scene changes. A test starts
 * either from Game.ToMainMenu as a first-run player, or from Resume, which writes a returning
 * player's PlayerPrefs into a new save folder; Reopen then restarts on that folder, waits for
 * MainMenu, presses Play and opens the chapter. Next and NextUntil move through the lines, and
 * Seen finishes a line still being typed so that Look shows its whole text. Sound and OpenURL
 * messages are read by wrapping a step in Game.Output.
 */
using System.Linq;
using Blog;
using UnityEngine;
using Xunit;

namespace Blog.Tests
{
    // The story read in Gameplay, from the main menu's Play to EndMenu and the next chapter.
    public class GameplayTests
    {
        /// <summary>
        /// Talk is the prefix of the dialogue panel, under which the text box, the Next and EOL
        /// buttons and the choice objects all sit.
        /// </summary>
        const string Talk = "Canvas/Panel/Talk/";

        /// <summary>What the user sees once the line is shown whole (a tap on it while it is typed), without its line breaks.</summary>
        static string Seen()
        {
            // The ?. together with == true treats a missing ButtonEOL like an inactive one, so no
            // click is made; "\\n" removes the two characters backslash and n, which is how Look
            // writes line breaks.
            if (Host.At(Talk + "ButtonEOL")?.activeInHierarchy == true) Host.Click(Talk + "ButtonEOL");
            return Host.Look().Replace("\\n", "");
        }

        /// <summary>In the chapter list: a tap on the chapter's button, then Play in its preview.</summary>
        static void Play(string chapter)
        {
            // Chapter buttons are clones indexed from 0, so chapter "1" is button [0]; a chapter
            // that is not a number makes int.Parse throw.
            Host.Click("Canvas/Chapters/Holder_Chapters/ChapterScroll/Scroll/ButtonEmpty(Clone)[" + (int.Parse(chapter) - 1) + "]");
            Host.Click("Canvas/Chapters/ChapterPreview/Play");
            Host.Wait(3);
        }

        /// <summary>A returning player (saved place, name, language) who opens the app and plays the chapter.</summary>
        static void Resume(string chapter, int savedChapter, int savedScene, params string[] finished)
        {
            // Resuming at a scene always starts from its first story item and first line, both 0.
            Resume(chapter, new[] { savedChapter, savedScene, 0, 0 }, finished);
        }

        /// <summary>place: the saved chapter, scene, story item and line.</summary>
        static void Resume(string chapter, int[] place, params string[] finished)
        {
            Game.NewSave();
            // isAppStarted marks a player past the first run, so Reopen goes from MainMenu
            // straight to Play.
            PlayerPrefs.SetInt("isAppStarted", 1);
            PlayerPrefs.SetString("choosenLanguage", "_usa");
            PlayerPrefs.SetString("myname", "Mia");
            // The saved chapter is 0-based, so chapter "2" is resumed with 1, as the tests below
            // do.
            PlayerPrefs.SetInt("currentChapter", place[0]);
            PlayerPrefs.SetInt("currentScene", place[1]);
            PlayerPrefs.SetInt("currentStoryItem", place[2]);
            PlayerPrefs.SetInt("currentLine", place[3]);
            PlayerPrefs.SetInt("currentAnswer", -1);
            // Each finished chapter is given "End", the same value the tests read back after a
            // chapter ends.
            foreach (var f in finished) PlayerPrefs.SetString("Finished_" + f, "End");
            // The saved chapter is marked unlocked so that its button plays.
            PlayerPrefs.SetInt("ChapterStatus_" + place[0], (int)GlobalEnum.ChapterStatus.Unlock);
            // Saved before Reopen, because Restart starts the game again on this folder.
            PlayerPrefs.Save();
            Reopen(chapter);
        }

        static void Reopen(string chapter)
        {
            Game.Restart();
            // Up to 30 one-step waits for MainMenu; this loop never fails by itself, and the click
            // after it would fail if the menu was never reached.
            for (int i = 0; i < 30 && Host.Scene != "MainMenu"; i++) Host.Wait(1);
            Host.Click("Canvas/MainMenu/PlayBtn");
            Play(chapter);
        }

        /// <summary>Next (a tap on the line first if it is still being typed); what is seen then.</summary>
        static string Next()
        {
            // A "refused" reply means the line is still being typed: EOL completes it, and Next is
            // tried once more.
            if (Host.Click(Talk + "ButtonNext").StartsWith("refused"))
            {
                Host.Click(Talk + "ButtonEOL");
                Host.Click(Talk + "ButtonNext");
            }
            Host.Wait(1);
            return Seen();
        }

        static string NextUntil(string text)
        {
            // Next runs before each check, so text already on screen never matches and is passed
            // over; after at most 15 lines the Assert fails with the current screen, which means
            // the null return is never reached by a caller.
            for (int i = 0; i < 15; i++) if (Next().Contains(text)) return Seen();
            Assert.Contains(text, Seen());
            return null;
        }

        /// <summary>A story action, run as a later line's action="..." runs it.</summary>
        static void Act(string action) { GameObject.Find("Aplikacija").GetComponent<ActionManager>().DoAction(new ActionStory(action)); }

        /// <summary>The sounds that look lists as playing now.</summary>
        static string Music() { return string.Join(" ", Host.Look().Split('\n').Where(l => l.StartsWith("sound"))); }

        [Fact]
        public void ReadingShowsTypedLinesWithTheSpeakerAndHomeKeepsThePlaceAcrossARestart()
        {
            // The name given here is the one the speaker label must show later.
            Game.ToMainMenu(name: "Mia");
            Play("1");
            Assert.Equal("Gameplay", Host.Scene);
            Assert.Contains("TextBox/Text: Monday morning. The sun is shining over the city.", Seen());
            Assert.Contains("TextBox/Text: Ding-dong! Someone is at the door.", Next());
            Host.Click(Talk + "ButtonNext");
            // Look is taken while the line is still being typed: its text is not yet complete, and
            // ButtonEOL is listed as a button.
            var typing = Host.Look();
            Assert.DoesNotContain("Today I start my own fashion blog.", typing);
            Assert.Contains("button " + Talk + "ButtonEOL", typing);
            Host.Click(Talk + "ButtonEOL");
            var line = Seen();
            Assert.Contains("Actor_Text/Name: Mia", line);
            Assert.Contains("TextBox/Text: Hi, I am Mia! Today I start my own fashion blog.", line);
            Assert.Contains("TextBox/Text: My puppy Lady Daredevil is still asleep", Next());
            Assert.Contains("Actor_Text/Name: Steven", Next());

            Host.Click("Canvas/Panel/ButtonMainMenu");
            Assert.Equal("MainMenu", Host.Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("currentStoryItem"));
            Assert.Equal(2, PlayerPrefs.GetInt("currentLine"));
            Reopen("1");
            Assert.Contains("TextBox/Text: Good morning, Mia! Ready for the first day of school?", Seen());
        }

        [Fact]
        public void AChoiceShowsItsAnswersThenTheChosenResponseAndRunsItsActionAndSoDoesTheQuestChoice()
        {
            Game.ToMainMenu(name: "Mia");
            Play("1");
            NextUntil("TextBox/Text: What should I wear today?");
            // While the answers are shown, ButtonNext is not listed, so a line can only move on
            // through an answer.
            var choice = Next();
            Assert.Contains("Choiceser/Answer0/Text: Something bright and fun", choice);
            Assert.Contains("Choiceser/Answer1/Text: My school uniform", choice);
            Assert.DoesNotContain("button " + Talk + "ButtonNext", choice);
            // Choosing an answer hides the answers, shows its response and runs its action, which
            // here sets "myclothes".
            Host.Click(Talk + "Choiceser/Answer1");
            var response = Seen();
            Assert.Contains("TextBox/Text: The uniform looks smart on you.", response);
            Assert.DoesNotContain("Answer1", response);
            Assert.Equal("SchoolUniform", PlayerPrefs.GetString("myclothes"));

            NextUntil("TextBox/Text: Can you show me around the school?");
            Assert.Contains("ChoiceserQuest/Answer1/Text: Sorry, I am late for class.", Next());
            // The quest choice is a separate object, ChoiceserQuest; its answer's Cheers sound is
            // caught as console output.
            Assert.Contains("Sound: Cheers plays", Game.Output(() => Host.Click(Talk + "ChoiceserQuest/Answer0")));
            Assert.Contains("TextBox/Text: Great! Thank you, Mia!", Seen());
        }

        [Fact]
        public void TheLastLineEndsTheChapterInEndMenuWhoseButtonPlaysTheNextChapter()
        {
            // Chapter index 0 at scene 1 is chapter 1, resumed near its end.
            Resume("1", 0, 1);
            NextUntil("TextBox/Text: Can you show me around the school?");
            Next();
            Host.Click(Talk + "ChoiceserQuest/Answer1");
            NextUntil("Time to write my first post.");
            // Next after the chapter's last line opens EndMenu, marks Finished_1, and offers
            // chapter 2 on the end button, which plays it.
            Next();
            Host.Wait(1);
            Assert.Equal("EndMenu", Host.Scene);
            Assert.Equal("End", PlayerPrefs.GetString("Finished_1"));
            Assert.Contains("ButtonEmptyEnd/Chapter/Text: Chapter 2", Seen());
            Host.Click("Canvas/MainMenu/ButtonEmptyEnd");
            Host.Wait(2);
            Assert.Equal("Gameplay", Host.Scene);
            Assert.Contains("ChapterName/Holder/Text: The Party", Seen());
            Assert.Contains("TextBox/Text: Saturday night. Steven's party has begun.", Seen());
        }

        [Fact]
        public void ChapterFourEndsAfterItsBlogTitleChoiceAndTheLastChapterEndsWithTheTrailer()
        {
            Resume("4", 3, 0, "1", "2", "3");
            NextUntil("What should I call my camp post?");
            Next();
            // The title answer shows its title, and after Home and Play the chapter continues
            // after the choice instead of asking it again.
            Host.Click(Talk + "Choiceser/Answer1");
            Host.Wait(1);
            Assert.Contains("Title: Lake Days", Host.Look());
            Host.Click("Canvas/ButtonHome");
            Host.Click("Canvas/MainMenu/PlayBtn");
            Play("4");
            Assert.Contains("Perfect. Just like the lake!", Seen());
            NextUntil("To be continued...");
            Next();
            Host.Wait(1);
            Assert.Equal("EndMenu", Host.Scene);
            Assert.Contains("ButtonEmptyEnd/Chapter/Text: Chapter 5", Seen());

            // In the last chapter the end button shows TRAILER and opens a link instead of a next
            // chapter.
            Resume("5", 4, 0, "1", "2", "3", "4");
            NextUntil("let's shine!");
            Next();
            Host.Wait(1);
            Assert.Contains("ButtonEmptyEnd/WatchTrailer/TextHolder/Text: TRAILER", Seen());
            Assert.Contains("OpenURL: https://www.youtube.com/", Game.Output(() => Host.Click("Canvas/MainMenu/ButtonEmptyEnd")));
        }

        [Fact]
        public void TheChosenBranchIsTheNextScene()
        {
            Resume("2", 1, 0, "1");
            NextUntil("who do I spend the evening with?");
            Next();
            // The branch answer is stored as "4b" under NextScene_scene_3, and the following scene
            // load uses scene_4b.
            Host.Click(Talk + "Choiceser/Answer1");
            Assert.Equal("4b", PlayerPrefs.GetString("NextScene_scene_3"));
            Next();
            Host.Wait(2);
            Assert.Contains("TextBox/Text: I brought my bike helmet. Safety first!", Seen());
            Assert.Equal("scene_4b", PlayerPrefs.GetString("SceneToLoad"));
            Assert.True(GameObject.Find("Actors/Hiro/Hiro/BONE_Hips/BONE_Spine_1/BONE_Spine_2/BONE_Spine_3/BONE_Neck/BONE_Head/SPRITE_Hiroki_Slem").activeSelf);
            NextUntil("A basketball flies");
            Assert.True(GameObject.Find(Talk + "BasketballMoving/Ball").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Fly"));
            NextUntil("Nice catch");
            // Once its line has passed, BasketballMoving is gone, and Act shows that the action
            // alone brings it back.
            Assert.Null(GameObject.Find(Talk + "BasketballMoving"));
            Act("BallSetActive_On");
            Assert.NotNull(GameObject.Find(Talk + "BasketballMoving"));
            Assert.Contains("Sound: Owl plays", Game.Output(() => NextUntil("Two stone lions")));
            Assert.NotNull(GameObject.Find("CanvasBack/Panel/Background/Image1/Sentinel2"));
            NextUntil("walks Mia home");
            Assert.Null(GameObject.Find("CanvasBack/Panel/Background/Image1/Sentinel2"));
            Act("Sentinel_On");
            Assert.NotNull(GameObject.Find("CanvasBack/Panel/Background/Image1/Sentinel2"));
            Assert.Equal("End", PlayerPrefs.GetString("Finished_2"));
        }

        [Fact]
        public void WithoutAChoiceTheFirstBranchFollowsAndASceneOutsideTheChapterEndsIt()
        {
            // No scene is used here: the language and story book are set up in memory, and chapter
            // index 1 is selected.
            Game.NewSave();
            GeneralGlobalVariables.SetMyLanguge("_usa");
            GlobalVariables.SetStoryBook();
            var book = GlobalVariables.storyBook;
            book.SetCurrentChapter(1);
            // With no branch stored, the first branch, scene_4a, comes next.
            Assert.Equal("scene_4a", book.GetNextScene().nameScene);
            GlobalVariables.SetNextScene("5");
            // A next scene of "5", which the chapter does not contain, makes GetNextScene return
            // null.
            Assert.Null(book.GetNextScene());
        }

        [Fact]
        public void TheStoryActionsOfTheSecondChapterDoTheirVisibleThing()
        {
            Resume("2", 1, 0, "1");
            Assert.Contains("ChapterName/Holder/Text: The Party", Seen());
            // After three waits the chapter title is gone and the particles are emitting.
            Host.Wait(3);
            Assert.Null(GameObject.Find(Talk + "ChapterName"));
            Assert.True(GameObject.Find(Talk + "Particle").GetComponentInChildren<ParticleSystem>().isEmitting);
            const string me = "Actors/Me/Me/SpriteMeshes/";
            NextUntil("I picked my party dress");
            Assert.NotNull(GameObject.Find(me + "Kosa/Back/HairBack_Ponytail"));
            Assert.Null(GameObject.Find(me + "Kosa/Back/HairBack_Default"));
            NextUntil("And my warm jacket");
            Assert.NotNull(GameObject.Find(me + "Odeca/Outfits/Jacket"));
            Assert.Null(GameObject.Find(me + "Body/SPRITE_Me_Sleeves"));
            // The jacket's action saves "myclothes" as "2" and records "6" as an added piece of
            // clothing.
            Assert.Equal("2", PlayerPrefs.GetString("myclothes"));
            Assert.Equal(1, PlayerPrefs.GetInt("hasAddedClothes"));
            Assert.Equal("6", PlayerPrefs.GetString("addedClothes"));
            NextUntil("Wow, Mia!");
            // On this line Steven is at x 100 and the camera is raised; a later line moves him
            // back to 0 and stops the particles.
            Assert.Equal(100f, GameObject.Find("Actors/Steven/Steven").transform.localPosition.x);
            Assert.True(GameObject.Find("Actor Camera").transform.position.y > 0.5f);
            NextUntil("Come, the music is starting.");
            Assert.Equal(0f, GameObject.Find("Actors/Steven/Steven").transform.localPosition.x);
            Assert.False(GameObject.Find(Talk + "Particle").GetComponentInChildren<ParticleSystem>().isEmitting);

            NextUntil("who do I spend the evening with?");
            Next();
            Host.Click(Talk + "Choiceser/Answer0");
            // Both objects are hidden here so that the lines that follow must show them through
            // their own actions.
            GameObject.Find(Talk + "Flower_Steven").SetActive(false);   // hidden until their actions show them
            GameObject.Find(Talk + "Me_Steven").SetActive(false);
            NextUntil("They are beautiful!");
            Assert.NotNull(GameObject.Find(Talk + "Flower_Steven"));
            NextUntil("can I tell you something?");
            Assert.NotNull(GameObject.Find(Talk + "Me_Steven"));
            NextUntil("what do I do?");
            Next();
            Assert.Contains("Sound: Slap plays", Game.Output(() => Host.Click(Talk + "Choiceser/Answer1")));
            Host.Wait(1);
            // The slap answer plays its sound and sets the animator integer mode to 2.
            Assert.Equal(2, GameObject.Find(Talk + "Me_Steven").GetComponent<Animator>().GetInteger("mode"));
            Assert.Contains("The party ends long after midnight.", NextUntil("The party ends"));
            // Finished_2 is already written while the last line is on screen, before Next leaves
            // for EndMenu.
            Assert.Equal("End", PlayerPrefs.GetString("Finished_2"));
            Next();
            Host.Wait(2);
            Assert.Equal("EndMenu", Host.Scene);
            Assert.Contains("ButtonEmptyEnd/Chapter/Text: Chapter 3", Seen());
        }

        [Fact]
        public void ThePhoneChatTheClockAndTheBlogTitleChoice()
        {
            // The SMS sound plays while the scene opens, so the whole Resume is wrapped in Output.
            Assert.Contains("Sound: PhoneSMS plays", Game.Output(() => Resume("3", 2, 0, "1", "2")));
            var messages = GameObject.Find(Talk + "Actor_Chat_Sms/Phone/Messages").transform;
            Assert.Contains("TextBox/Text: Hey Mia, did you sleep well?", Next());
            // Message bubbles are cloned in order under Messages: the other person's first at
            // child 0, then the player's own at child 1.
            Assert.Equal("MessageOther(Clone)", messages.GetChild(0).name);
            Next();
            Assert.Equal("MessageMe(Clone)", messages.GetChild(1).name);
            Assert.Contains("On my way!", NextUntil("On my way!"));
            Assert.Null(GameObject.Find(Talk + "ActorHolder/ShowItem_Phone"));
            Act("ShowItem_Phone_On");
            Assert.NotNull(GameObject.Find(Talk + "ActorHolder/ShowItem_Phone"));
            Assert.Equal(0, PlayerPrefs.GetInt("hasAddedClothes"));
            NextUntil("10:30. Mia arrives");
            // When the 10:30 line shows, the clock child named velika stands at 180 degrees.
            Assert.Equal(180f, GameObject.Find(Talk + "Actor_Narator_Clock/HolderTexBox/Image/Shadow/Clock/velika").transform.localEulerAngles.z);
            NextUntil("What should I call my next blog post?");
            Next();
            // This title answer opens BlogScene and sets Blog_2 to 1.
            Host.Click(Talk + "Choiceser/Answer0");
            Host.Wait(1);
            Assert.Equal("BlogScene", Host.Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("Blog_2"));
        }

        [Fact]
        public void AMomentOpensAndClosesOnNextAndTheMiniGamesFireGoesOn()
        {
            Resume("3", 2, 1, "1", "2");
            Assert.Contains("That night, Mia has a strange dream...", Seen());
            // Moment is hidden here so that MomentAnimation has to show it.
            GameObject.Find("Canvas/Panel/Moment").SetActive(false);   // hidden until MomentAnimation shows it
            NextUntil("A memory appears");
            Host.Wait(1);
            Assert.NotNull(GameObject.Find("Canvas/Panel/Moment/Holder/Moment_1(Clone)"));
            Assert.NotNull(GameObject.Find("Canvas/Panel/Moment/Mask"));
            NextUntil("keeps the memory");
            Assert.Null(GameObject.Find("Canvas/Panel/Moment/Holder/Moment_1(Clone)"));
            Assert.Null(GameObject.Find("Canvas/Panel/Moment/Mask"));
            NextUntil("a wild boar runs at me!");
            // The weapon part is shown, and "WeponBowOnMe" is "On", spelled as the code spells it.
            Assert.True(GameObject.Find("Actors/Me/Me/SpriteMeshes/Body/SPRITE_Me_Weapon").activeSelf);
            Assert.Equal("On", PlayerPrefs.GetString("WeponBowOnMe"));
            Host.Click(Talk + "MiniGame/ButtonFire");
            Assert.True(GameObject.Find(Talk + "MiniGame/Boar").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Killed"));
            // After the boar is killed and three waits pass, the mini game object is removed and
            // the story goes on.
            Host.Wait(3);
            Assert.Null(GameObject.Find(Talk + "MiniGame"));
            Assert.Contains("TextBox/Text: Phew... it was only a dream.", Seen());
            Assert.Contains("button Canvas/Panel/ButtonEditor", NextUntil("pick a new outfit"));
            NextUntil("To be continued...");
            Assert.Equal("End", PlayerPrefs.GetString("Finished_3"));
            Next();
            Host.Wait(1);
            Host.Click("Canvas/MainMenu/ButtonEmptyEnd");   // chapter 4 is free to unlock: the rewarded ad opens it
            var end = Seen();
            Assert.Contains("ButtonEmptyEnd/Chapter/Text: Chapter 4", end);
            // Once chapter 4 is unlocked, its end button shows no TextTime, and a second press
            // plays it.
            Assert.DoesNotContain("TextTime", end);
            Host.Click("Canvas/MainMenu/ButtonEmptyEnd");
            Host.Wait(2);
            Assert.Equal("Gameplay", Host.Scene);
        }

        [Fact]
        public void TheSceneMusicPlaysAndTheEffectsAnActionNamesUnlessTheSoundIsOff()
        {
            Game.ToMainMenu();
            Assert.Contains("MainTheme", Music());
            Resume("1", 0, 0);
            Assert.Contains("Sound: DoorBell plays DoorBell", Game.Output(() => Next()));
            // The sound-off part below uses a new save with SoundOn 0, so no sound is listed and
            // none is printed.
            Assert.DoesNotContain("DoorBell", Music());   // a clip that does not loop ends by itself
            Resume("3", 2, 0, "1", "2");
            Assert.Contains("TenseMood", Music());
            Resume("1", 0, 1);
            Assert.Contains("HappyMemories", Music());

            Game.NewSave();
            PlayerPrefs.SetInt("SoundOn", 0);
            PlayerPrefs.SetInt("isAppStarted", 1);
            PlayerPrefs.SetString("choosenLanguage", "_usa");
            PlayerPrefs.Save();
            Reopen("1");
            Assert.Equal("", Music());
            Assert.DoesNotContain("Sound:", Game.Output(() => Next()));
        }

        [Fact]
        public void BlogHomeAndEditorCloseTheCoverLoadTheirSceneAndSaveTheProgress()
        {
            Resume("1", 0, 0);
            Next();
            // Blog saves the current line, 1 after a single Next, before BlogScene loads.
            Host.Click("Canvas/Panel/ButtonBlog");
            Assert.Equal("BlogScene", Host.Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("currentLine"));

            Resume("2", 1, 1, "1");
            Next();
            // The back key does what Home does: it goes to MainMenu and saves both scene and line.
            Host.Back();
            Assert.Equal("MainMenu", Host.Scene);
            Assert.Equal(1, PlayerPrefs.GetInt("currentScene"));
            Assert.Equal(1, PlayerPrefs.GetInt("currentLine"));

            Resume("3", new[] { 2, 1, 1, 5 }, "1", "2");
            Assert.Contains("TextBox/Text: Time to pick a new outfit for my blog.", Seen());
            Host.Click("Canvas/Panel/ButtonEditor");
            Assert.Equal("EditorCharacter", Host.Scene);
            Assert.Equal(5, PlayerPrefs.GetInt("currentLine"));
        }
    }
}
