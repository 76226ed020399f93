// The main menu, driven as a user does (Host.Click/Type/Back/Push, Look).
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Blog.Tests
{
    /// <summary>
    /// Each test drives the running game through Host and checks three things: the text dump from
    /// Host.Look, whose entries read "path: text" and carry a "button " prefix on pressable
    /// entries; the saved PlayerPrefs; and Host.Scene. Game.Output captures what an action logs,
    /// which is how opened links and ad calls are checked.
    /// </summary>
    public class MainMenuTests
    {
        /// <summary>
        /// Path of the cloned chapter buttons. An index such as "[1]" picks one clone, counting
        /// from zero, so Item + "[1]" is the second chapter; the bare path in Look assertions
        /// matches any clone.
        /// </summary>
        const string Item = "Canvas/Chapters/Holder_Chapters/ChapterScroll/Scroll/ButtonEmpty(Clone)";
        /// <summary>
        /// Ends with a slash so that child names such as "Play" or "Name: " can be appended
        /// directly.
        /// </summary>
        const string Preview = "Canvas/Chapters/ChapterPreview/";

        /// <summary>A returning player (language and name chosen before) with these saved preferences, in the main menu.</summary>
        static void Returning(params (string key, int value)[] prefs)
        {
            Game.NewSave();
            PlayerPrefs.SetInt("isAppStarted", 1);
            PlayerPrefs.SetString("choosenLanguage", "_usa");
            PlayerPrefs.SetString("myname", "Ana");
            PlayerPrefs.SetInt("LastLaunch", 5);
            foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
            PlayerPrefs.Save();
            Game.Restart();
            Host.Wait(5);
            Assert.Equal("MainMenu", Host.Scene);
        }

        [Fact]
        public void FirstRunAsksTheLanguageThenTheNameAndKeepsThem()
        {
            Game.Start();
            // Five seconds of waiting lets the Loading scene finish before the prompt is read.
            Host.Wait(5);
            Assert.Contains("Canvas/StartLanguage/Text: Choose story language:", Host.Look());
            Host.Click("Canvas/StartLanguage/Holder/_ar");
            var look = Host.Look();
            Assert.DoesNotContain("StartLanguage", look);
            // The name prompt already uses the chosen language; the Arabic text is compared after
            // ArabicFixer.Fix because the UI shows the shaped form.
            Assert.Contains("Canvas/InsertName/Text: " + ArabicSupport.ArabicFixer.Fix("أدخل الاسم:", false, false), look);
            Host.Type("Canvas/InsertName/InputField", "Ana");
            Host.Click("Canvas/InsertName/ButtonOK");
            Assert.DoesNotContain("InsertName", Host.Look());
            Assert.Equal("Ana", PlayerPrefs.GetString("myname"));
            Assert.Equal("_ar", PlayerPrefs.GetString("choosenLanguage"));

            // After a restart with the saved choices, the language prompt must not come back.
            Game.Restart();
            Host.Wait(5);
            Assert.DoesNotContain("StartLanguage", Host.Look());
        }

        [Fact]
        public void AnEmptyNameIsRefusedAndTheOldNameStays()
        {
            Game.Start();
            Host.Wait(5);
            Host.Click("Canvas/StartLanguage/Holder/_usa");
            // Pressing OK with nothing typed; Game.Output collects the log of that click so the
            // refusal message can be checked.
            var log = Game.Output(() => Host.Click("Canvas/InsertName/ButtonOK"));
            Assert.Contains("Invalid Format - prazan string", log);
            // The stored name is still the default, so the empty input was not written.
            Assert.Equal("Player", PlayerPrefs.GetString("myname"));
        }

        [Fact]
        public void ChapterListShowsEachChapterWithItsStatusAndThePreview()
        {
            Game.ToMainMenu();
            var look = Host.Look();
            // Chapters 1, 2, 3 and 5 use the Text label while chapter 4 uses TextLock, so the
            // label name tells the states apart.
            foreach (var n in new[] { "1", "2", "3", "5" }) Assert.Contains(Item + "/Chapter/Text: Chapter " + n, look);
            Assert.Contains(Item + "/Chapter/TextLock: Chapter 4", look);
            // Regex.Escape is needed because the path holds parentheses and dots; the countdown
            // must read as two digits, a colon and two digits, for example 04:37 min.
            Assert.Matches(Regex.Escape(Item) + @"/Slider/TextTime: \d\d:\d\d min", look);
            Assert.Contains(Item + "/Chapter/Text: Teen Story", look);
            // The preview opens on the first chapter that is not free yet: locked, no play button.
            Assert.Contains(Preview + "Name: Summer Camp", look);
            Assert.DoesNotContain("button " + Preview + "Play", look);

            // Index 1 is the second chapter, and its preview shows its name and number and offers
            // Play.
            Host.Click(Item + "[1]");
            look = Host.Look();
            Assert.Contains(Preview + "Name: The Party", look);
            Assert.Contains(Preview + "Number: Chapter 2", look);
            Assert.Contains("button " + Preview + "Play", look);

            // Index 4 is chapter 5, which is not playable yet: its preview offers the Coins fast
            // pass instead of Play.
            Host.Click(Item + "[4]");
            look = Host.Look();
            Assert.Contains(Preview + "Name: The Big Show", look);
            Assert.Contains("button " + Preview + "Coins", look);
            Assert.DoesNotContain("button " + Preview + "Play", look);

            // Index 6 is the promotion entry listed as Teen Story; clicking it opens a store page,
            // which is checked through the logged OpenURL line.
            var output = Game.Output(() => Host.Click(Item + "[6]"));
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.teenstory", output);
        }

        [Fact]
        public void PlayLoadsTheChaptersFirstScene()
        {
            Game.ToMainMenu();
            // Index 0 is chapter 1; Play switches to the Gameplay scene and leaves the first
            // scene's name in SceneToLoad.
            Host.Click(Item + "[0]");
            Host.Click(Preview + "Play");
            Assert.Equal("Gameplay", Host.Scene);
            Assert.Equal("scene_1", PlayerPrefs.GetString("SceneToLoad"));
        }

        [Fact]
        public void Chapter2BeforeChapter1IsFinishedShowsThePopUp()
        {
            Game.ToMainMenu();
            // Chapter 2 shows a Play button, but pressing it while chapter 1 is unfinished keeps
            // the menu and opens the pop-up instead.
            Host.Click(Item + "[1]");
            Host.Click(Preview + "Play");
            Assert.Equal("MainMenu", Host.Scene);
            Assert.Contains("Canvas/PopUp/Text: Complete all previous chapters!", Host.Look());
            Host.Click("Canvas/PopUp/ClosePrevious");
            Assert.DoesNotContain("Canvas/PopUp", Host.Look());
        }

        [Fact]
        public void OptionsSoundVibrationLanguageNameFaqAndRate()
        {
            Game.ToMainMenu();
            Host.Click("Canvas/MainMenu/OptionsBtn");
            Assert.Contains("Canvas/Options/Sound/Text: Sound ON", Host.Look());
            // One click each turns sound and vibration off; sound is saved as SoundOn 0 and the
            // music AudioSource is disabled at once.
            Host.Click("Canvas/Options/Sound");
            Host.Click("Canvas/Options/Vibration");
            var look = Host.Look();
            Assert.Contains("Canvas/Options/Sound/Text: Sound OFF", look);
            Assert.Contains("Canvas/Options/Vibration/Text: Vibration OFF", look);
            Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
            Assert.False(GameObject.Find("SoundManager/MusicOne").GetComponent<AudioSource>().enabled);

            // The FAQ opens inside the Options panel, and its Exit button closes it again.
            Host.Click("Canvas/Options/FAQButton");
            Assert.Contains("Canvas/Options/FAQ/ChangeLanguage: How to Change Language", Host.Look());
            Host.Click("Canvas/Options/FAQ/Exit");

            // Switching the language in Options relabels the open panel at once, so the Sound
            // button, still off, shows shaped Arabic text, and the choice is saved.
            Host.Click("Canvas/Options/Languages/Holder/_ar");
            look = Host.Look();
            Assert.Contains("Canvas/Options/Sound/Text: " + ArabicSupport.ArabicFixer.Fix("إيقاف الصوت", false, false), look);
            Assert.Equal("_ar", PlayerPrefs.GetString("choosenLanguage"));

            // The name panel shows the current name before the new one is typed and confirmed.
            Host.Click("Canvas/Options/SetName");
            Assert.Contains("Canvas/Options/SetNamePanel/Current: Ana", Host.Look());
            Host.Type("Canvas/Options/SetNamePanel/InputField", "Mia");
            Host.Click("Canvas/Options/SetNamePanel/ButtonOK");
            Assert.Equal("Mia", PlayerPrefs.GetString("myname"));

            // Rate is checked only through the OpenURL line it logs.
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.blog.love.story",
                Game.Output(() => Host.Click("Canvas/Options/Rate")));
        }

        [Fact]
        public void PrivacyPolicyTextsAndLinks()
        {
            Game.ToMainMenu();
            // Host.Click returns a status string; while the privacy panel is closed, its link
            // cannot be clicked and the result starts with "refused".
            Assert.StartsWith("refused", Host.Click("Canvas/Privacy/Link"));
            Host.Click("Canvas/MainMenu/OptionsBtn");
            Host.Click("Canvas/Options/PrivacyButton");
            var look = Host.Look();
            Assert.Contains("Canvas/Privacy/Link/Text: https://www.example.com/privacy", look);
            Assert.Contains("Canvas/Privacy/Email/Text: privacy@example.com", look);
            // Both clicks run inside one Output capture: the link opens as a web address and the
            // e-mail line as a mailto address.
            var output = Game.Output(() => { Host.Click("Canvas/Privacy/Link"); Host.Click("Canvas/Privacy/Email"); });
            Assert.Contains("OpenURL: https://www.example.com/privacy", output);
            Assert.Contains("OpenURL: mailto:privacy@example.com", output);
            Host.Click("Canvas/Privacy/Close");
            // After Close the link is refused again, which shows the panel is hidden.
            Assert.StartsWith("refused", Host.Click("Canvas/Privacy/Link"));
        }

        [Fact]
        public void BackClosesTheOpenPanelThenAsksForTheExitAd()
        {
            Game.ToMainMenu();
            // The menu starts with the chapter preview open, and the first Back closes it.
            Host.Back();
            Assert.DoesNotContain("ChapterPreview", Host.Look());
            Host.Click("Canvas/MainMenu/OptionsBtn");
            Host.Click("Canvas/Options/FAQButton");
            // Back closes only the innermost panel: first the FAQ, then Options on the next press.
            Host.Back();
            Assert.DoesNotContain("Canvas/Options/FAQ/", Host.Look());
            Host.Back();
            Assert.DoesNotContain("Canvas/Options", Host.Look());
            // With nothing left open, Back logs the exit action instead of leaving, and the scene
            // stays MainMenu.
            Assert.Contains("startAction(Exit)", Game.Output(() => Host.Back()));
            Assert.Equal("MainMenu", Host.Scene);
        }

        [Fact]
        public void PushUpdateShowsThePopUpInTheMenuOrRemembersIt()
        {
            Game.ToMainMenu();
            // An update push carrying "5" leaves the menu as it is, while one carrying "9" raises
            // the update pop-up, which Back then closes.
            Host.Push("update", "5");
            Assert.DoesNotContain("Canvas/PopUp", Host.Look());
            Host.Push("update", "9");
            Assert.Contains("Canvas/PopUp/Text: New chapter available", Host.Look());
            Host.Back();
            Assert.DoesNotContain("Canvas/PopUp", Host.Look());

            Host.Click(Item + "[0]");
            Host.Click(Preview + "Play");
            // During Gameplay the same push is stored as ShowPopUpUpdate 1 instead.
            Host.Push("update", "9");
            Assert.Equal(1, PlayerPrefs.GetInt("ShowPopUpUpdate"));
            PlayerPrefs.SetInt("LastLaunch", 5); // the loyalty award already claimed: its popup would take the PopUp's place
            PlayerPrefs.Save();
            Game.Restart();
            Host.Wait(5);
            // Back in the menu after a restart, the stored flag raises the pop-up and the key is
            // deleted, so the pop-up appears only once.
            Assert.Contains("Canvas/PopUp/Text: New chapter available", Host.Look());
            Assert.False(PlayerPrefs.HasKey("ShowPopUpUpdate"));
        }

        [Fact]
        public void TesterToolsForATestericName()
        {
            // With an ordinary name there are no tester tools: TestON is missing from Look and
            // Host.At finds no TestChapter.
            Game.ToMainMenu(name: "Player");
            Assert.DoesNotContain("TestON", Host.Look());
            Assert.Null(Host.At("Canvas/MainMenu/TestChapter"));

            // With the name Testeric, ResetPrefs appears at once; ScreenShot, TestChapter and the
            // FPS line are only checked after a restart.
            Game.ToMainMenu(name: "Testeric");
            Assert.Contains("button Canvas/MainMenu/TestON/ResetPrefs", Host.Look());
            Game.Restart();
            Host.Wait(5);
            var look = Host.Look();
            Assert.Contains("button Canvas/MainMenu/TestON/ScreenShot", look);
            Assert.Contains("Canvas/MainMenu/TestChapter/Text: Chapter 5", look);
            // Look writes line breaks as a backslash followed by n, so the C# string needs an
            // escaped "\\n" between the FPS readout and the scene name.
            Assert.Contains(" FPS\\nMainMenu", look);
            Host.Click("Canvas/MainMenu/TestChapter");
            // After two clicks on TestChapter, the third TestCoshka entry reads 4b.
            Host.Click("Canvas/MainMenu/TestChapter");
            Assert.Contains("Canvas/MainMenu/TestCoshka/2/Text: 4b", Host.Look());
            // Picking the first TestCoshka entry lists its story items, and choosing one goes
            // straight into Gameplay with scene_3 saved as the scene to load.
            Host.Click("Canvas/MainMenu/TestCoshka/0");
            Assert.Contains("button Canvas/MainMenu/TestCoshkaItems/2", Host.Look()); // scene_3's three story items
            Host.Click("Canvas/MainMenu/TestCoshkaItems/1");
            Assert.Equal("Gameplay", Host.Scene);
            Assert.Equal("scene_3", PlayerPrefs.GetString("SceneToLoad"));
        }
    }
}
