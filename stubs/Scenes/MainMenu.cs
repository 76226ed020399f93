// Stand-in for the Unity scene "MainMenu": the objects, components, fields, listeners and animation events its scripts use.
// The shop part (coins, fast pass, quests, loyalty, share) is built by MainMenuShop.
using Blog;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static class MainMenu
    {
        static readonly string[] languages = { "_usa", "_ar" };

        /// <summary>A panel that MenuManager opens and closes with "IsOpen"; its close clip ends with Menu.ResetObject.</summary>
        static Animator Panel(Transform parent, string path)
        {
            var go = Kit.Obj(parent, path, false);
            go.AddComponent<CanvasGroup>();
            var animator = go.AddComponent<Animator>()
                .AddClip("IsOpen", true, "Open", 0.25f)
                .AddClip("IsOpen", false, "Close", 0.25f, "ResetObject");
            go.AddComponent<Menu>();
            return animator;
        }

        public static void Build()
        {
            var canvas = Kit.Obj("Canvas");
            var c = canvas.transform;
            var menuManager = canvas.AddComponent<MenuManager>();
            var escape = canvas.AddComponent<EscapeButton>();
            var options = canvas.AddComponent<AplicationOptionController>();
            var scena = canvas.AddComponent<ScenaControler>();
            Kit.Obj("Aplikacija").AddComponent<Aplikacija>();
            var languageManager = Kit.Obj("LanguageManager").AddComponent<LanguageManager>();

            // Main screen.
            var main = Kit.Obj(c, "MainMenu");
            var playBtn = Kit.Button(c, "MainMenu/PlayBtn");
            playBtn.gameObject.AddComponent<CanvasGroup>();
            Kit.Obj(main, "NativeAdsHolder");
            var optionsBtn = Kit.Button(c, "MainMenu/OptionsBtn");
            scena.btnRemoveAds = Kit.Button(c, "MainMenu/RemoveAds");
            scena.btnRemoveAdsText = Kit.Tmp(c, "MainMenu/RemoveAds/Text");
            scena.btnRestore = Kit.Button(c, "MainMenu/Restore");
            Kit.Add<Language_MainMenu>(main, "removeAds", scena.btnRemoveAdsText, "restore", Kit.Tmp(c, "MainMenu/Restore/Text"));

            // First run: story language, then the name.
            var startLanguage = Panel(c, "StartLanguage");
            var insertName = Panel(c, "InsertName");
            var startName = Kit.Add<StartNameAfterLanguage>(startLanguage.gameObject, "menuManager", menuManager,
                "insertName", insertName, "startLanguage", startLanguage);
            Kit.Add<Language_StartLanguage>(startLanguage.gameObject, "chooseLanguage", Kit.Tmp(c, "StartLanguage/Text"));
            foreach (var code in languages)
            {
                var b = LanguageButton(c, "StartLanguage/Holder/" + code, options);
                b.onClick.AddPersistentListener(startName.LanguageChosen);
            }
            Kit.Add<Language_InsertName>(insertName.gameObject, "insertName", Kit.Tmp(c, "InsertName/Text"));
            var typedName = NameField(c, "InsertName/InputField");
            Kit.Button(c, "InsertName/ButtonOK", () => options.SetName(typedName))
                .onClick.AddPersistentListener(() => menuManager.PlayStopAnimation(insertName));

            // Chapters: the scroll with its item template, and the preview.
            var chapters = Panel(c, "Chapters");
            playBtn.onClick.AddPersistentListener(() => menuManager.PlayOpenSingleAnimatonReal(chapters));
            playBtn.onClick.AddPersistentListener(scena.SetScrollChapters);
            playBtn.onClick.AddPersistentListener(() => escape.StateToEscape = "chapters");
            var chaptersExit = Kit.Button(c, "Chapters/ButtonBack", () => menuManager.PlayStopSingleAnimaton(chapters));
            chaptersExit.onClick.AddPersistentListener(() => escape.StateToEscape = "exit");
            Kit.Obj(c, "Chapters/Holder_Chapters/ChapterScroll").AddComponent<ScrollRect>();
            var scroll = Kit.Obj(c, "Chapters/Holder_Chapters/ChapterScroll/Scroll");
            scroll.AddComponent<HorizontalLayoutGroup>();
            Kit.Add<Scroll>(scroll, "lockedMaterial", new Material(Shader.Find("Sepia")) { name = "Locked" },
                "unlockedMaterial", new Material(Shader.Find("UI/Default")) { name = "Unlocked" });
            Kit.Add<ScrollManager>(scroll, "spriteChapterThumb", new[] { Kit.Blank("chapter_1"), Kit.Blank("chapter_2"),
                Kit.Blank("chapter_3"), Kit.Blank("chapter_4"), Kit.Blank("chapter_5"), Kit.Blank("chapter_6"), Kit.Blank("chapter_teenStory") });
            // ButtonEmpty: children by index (3 is renamed to the chapter number and counts down a locked chapter).
            var item = scroll.transform;
            Kit.Button(item, "ButtonEmpty");
            Kit.Image(item, "ButtonEmpty/Chapter_Img");
            Kit.Tmp(item, "ButtonEmpty/Chapter/Text");
            Kit.Tmp(item, "ButtonEmpty/Chapter/TextLock");
            Kit.Image(item, "ButtonEmpty/Chapter/ButtonWatchVideo");
            Kit.Obj(item, "ButtonEmpty/Slider").AddComponent<Slider>();
            Kit.Tmp(item, "ButtonEmpty/Slider/TextTime");
            Kit.Add<CoolDownCounter>(Kit.Obj(item, "ButtonEmpty/Locker"), "counter", Kit.Tmp(item, "ButtonEmpty/Locker/Text"));
            Kit.Tmp(item, "ButtonEmpty/WatchTrailer/TextHolder/Text");
            item.Find("ButtonEmpty/WatchTrailer").gameObject.SetActive(false);

            var preview = Kit.Obj(c, "Chapters/ChapterPreview");
            var p = preview.transform;
            var bigImage = Kit.Image(p, "BigImage");
            bigImage.material = new Material(Shader.Find("Sepia"));
            var timer = Kit.Tmp(p, "Locker/Timer/Text");
            // The preview's script is awake from the start (CooldownChecker reads ChapterPreview.instance): it sits on the Canvas.
            var chapterPreview = Kit.Add<ChapterPreview>(canvas,
                "playButton", Kit.Button(p, "Play").gameObject,
                "trailerButton", Kit.Button(p, "Trailer").gameObject,
                "coinsButton", Kit.Button(p, "Coins").gameObject,
                "bigChapterImage", bigImage,
                "chapterName", Kit.Tmp(p, "Name"), "chapterNumber", Kit.Tmp(p, "Number"),
                "chooseChapter", Kit.Tmp(p, "ChooseChapter"), "contentText", Kit.Tmp(p, "Content"),
                "freeInText", Kit.Tmp(p, "Locker/Timer/FreeIn"),
                "trailerList", new[] { "null", "null", "null", "null", "null" },
                "spriteChapterThumb", new[] { Kit.Blank("chapter_preview_1"), Kit.Blank("chapter_preview_2"),
                    Kit.Blank("chapter_preview_3"), Kit.Blank("chapter_preview_4"), Kit.Blank("chapter_preview_5"), Kit.Blank("chapter_preview_6") },
                "locker", Kit.Obj(p, "Locker"), "timer", timer, "newChapterDate", Kit.Obj(p, "NewChapterDate", false));
            Kit.Add<CooldownCheckerPreview>(canvas, "timer", timer);
            p.Find("Play").GetComponent<Button>().onClick.AddPersistentListener(chapterPreview.playChapter);
            p.Find("Trailer").GetComponent<Button>().onClick.AddPersistentListener(chapterPreview.PlayTrailer);

            // PopUp: update, complete the previous chapters, purchase, loyalty.
            var popUp = Panel(c, "PopUp");
            var pu = popUp.transform;
            UnityEngine.Events.UnityAction closePopUp = () => menuManager.PlayStopAnimation(popUp);
            var popUpManager = Kit.Add<PopUpManager>(popUp.gameObject,
                "textMessage", Kit.Tmp(pu, "Text"),
                "btnUpdate", Kit.Button(pu, "Update", options.RateApp),
                "btnUpdateClose", Kit.Button(pu, "UpdateClose", closePopUp),
                "btnPrevious", Kit.Button(pu, "Previous", closePopUp),
                "btnClosePrevious", Kit.Button(pu, "ClosePrevious", closePopUp),
                "btnConfirm", Kit.Button(pu, "Confirm", closePopUp),
                "btnClose", Kit.Button(pu, "Close", closePopUp),
                "btnCoinsClaim", Kit.Button(pu, "CoinsClaim"),
                "loyaltyTitle", Kit.Tmp(pu, "LoyaltyTitle", "", false).gameObject,
                "btnPlay", playBtn);
            popUpManager.btnUpdate.onClick.AddPersistentListener(closePopUp);

            // Options, with the FAQ and the set-name panels.
            var optionsPanel = Panel(c, "Options");
            var o = optionsPanel.transform;
            optionsBtn.onClick.AddPersistentListener(() => menuManager.PlayOpenSingleAnimatonReal(optionsPanel));
            optionsBtn.onClick.AddPersistentListener(() => escape.StateToEscape = "options");
            var optionsExit = Kit.Button(o, "Exit", () => menuManager.PlayStopSingleAnimaton(optionsPanel));
            optionsExit.onClick.AddPersistentListener(() => escape.StateToEscape = "exit");
            var languageOptions = Kit.Add<Language_Options>(optionsPanel.gameObject,
                "languages", Kit.Tmp(o, "Languages/Text"), "rate", Kit.Tmp(o, "Rate/Text"),
                "setName", Kit.Tmp(o, "SetName/Text"), "sound", Kit.Tmp(o, "Sound/Text"),
                "vibration", Kit.Tmp(o, "Vibration/Text"), "settings", Kit.Tmp(o, "Settings"),
                "report", Kit.Tmp(o, "Report"),
                "changeLanguage", Kit.Tmp(o, "FAQ/ChangeLanguage"), "autoUpdate", Kit.Tmp(o, "FAQ/AutoUpdate"),
                "clearCache", Kit.Tmp(o, "FAQ/ClearCache"), "manualUpdate", Kit.Tmp(o, "FAQ/ManualUpdate"),
                "updateFix", Kit.Tmp(o, "FAQ/UpdateFix"), "newChapter", Kit.Tmp(o, "FAQ/NewChapter"));
            var faq = o.Find("FAQ").gameObject;
            faq.SetActive(false);
            options.soundButton = Kit.Button(o, "Sound", options.SetSound).image;
            options.soundButton.GetComponent<Button>().onClick.AddPersistentListener(languageOptions.OnLanguageChange);
            options.vibrateButton = Kit.Button(o, "Vibration", options.SetVibrate).image;
            options.vibrateButton.GetComponent<Button>().onClick.AddPersistentListener(languageOptions.OnLanguageChange);
            options.sprtSoundOn = Kit.Blank("sound_on");
            options.sprtSoundOff = Kit.Blank("sound_off");
            options.sprtVibrateOn = Kit.Blank("vibrate_on");
            options.sprtVibrateOff = Kit.Blank("vibrate_off");
            options.curentlanguageImage = Kit.Image(o, "Languages/Current");
            options.btnLanguageHolder = Kit.Obj(o, "Languages/Holder").transform;
            foreach (var code in languages) LanguageButton(o, "Languages/Holder/" + code, options);
            Kit.Button(o, "Rate", options.RateApp);
            var faqBtn = Kit.Button(o, "FAQButton", () => faq.SetActive(true));
            faqBtn.onClick.AddPersistentListener(languageOptions.FAQOpened);
            faqBtn.onClick.AddPersistentListener(() => escape.StateToEscape = "FAQ");
            escape.btnFAQExit = Kit.Button(o, "FAQ/Exit", () => faq.SetActive(false));
            escape.btnFAQExit.onClick.AddPersistentListener(() => escape.StateToEscape = "options");

            var setNamePanel = Kit.Obj(o, "SetNamePanel", false);
            var currentName = Kit.Tmp(o, "SetNamePanel/Current");
            var newName = NameField(o, "SetNamePanel/InputField");
            var setNameBtn = Kit.Button(o, "SetName", () => setNamePanel.SetActive(true));
            setNameBtn.onClick.AddPersistentListener(() => options.ShowName(currentName));
            setNameBtn.onClick.AddPersistentListener(() => escape.StateToEscape = "name");
            Kit.Button(o, "SetNamePanel/ButtonOK", () => options.SetName(newName))
                .onClick.AddPersistentListener(() => options.ShowName(currentName));
            escape.btnSetNameExit = Kit.Button(o, "SetNamePanel/Exit", () => setNamePanel.SetActive(false));
            escape.btnSetNameExit.onClick.AddPersistentListener(() => escape.StateToEscape = "options");
            escape.btnOptionsExit = optionsExit;

            // Privacy policy: shown and hidden through its CanvasGroup.
            var privacy = Kit.Obj(c, "Privacy");
            var pr = privacy.transform;
            var privacyLoader = Kit.Add<PrivacyPolicyLoader>(privacy, "privacyPanel", privacy.AddComponent<CanvasGroup>(),
                "privacyPolicyTitleText", Kit.Tmp(pr, "Title"), "privacyPolicyText", Kit.Tmp(pr, "Content/Text"),
                "privacyPolicyLink", Kit.Tmp(pr, "Link/Text"), "privacyPolicyEmail", Kit.Tmp(pr, "Email/Text"),
                "contentHolder", pr.Find("Content").gameObject);
            Kit.Button(pr, "Link", privacyLoader.GoToSitePrivacyPolicy);
            Kit.Button(pr, "Email", privacyLoader.GoToEmail);
            escape.btnClosePrivacy = Kit.Button(pr, "Close", privacyLoader.DisablePanel);
            escape.btnClosePrivacy.onClick.AddPersistentListener(() => escape.StateToEscape = "options");
            var privacyBtn = Kit.Button(o, "PrivacyButton", privacyLoader.EnablePanel);
            privacyBtn.onClick.AddPersistentListener(() => escape.StateToEscape = "privacy");

            // Back key.
            escape.btnChapterExit = chaptersExit;
            escape.btnPopUpExitUpdate = popUpManager.btnUpdateClose;
            escape.btnPopUpExitPrevious = popUpManager.btnClosePrevious;
            escape.popUpMenu = popUp.gameObject;

            // Tester tools ("Testeric..." names): TestON is shown by HelpTest.CheckTestOnBtn when the name is set;
            // the chapter, scene and story-item buttons stay only for a tester (DeleteIfNotTesteric).
            var testOn = Kit.Obj(main, "TestON", false);
            Kit.Button(testOn.transform, "ResetPrefs", HelpTest.ResetPlayerPrefs);
            Kit.Button(testOn.transform, "ScreenShot", HelpTest.SaveScreenShoot);
            var testChapter = Kit.Obj(main, "TestChapter");
            testChapter.AddComponent<DeleteIfNotTesteric>();
            var help = testChapter.AddComponent<HelpTest>();
            Kit.Button(main.transform, "TestChapter", help.SetChapNum);
            Kit.Tmp(main.transform, "TestChapter/Text");
            Kit.Button(testChapter.transform, "Back", help.ReverseChapNum);
            var items = Kit.Obj(main, "TestCoshkaItems");
            items.AddComponent<DeleteIfNotTesteric>();
            for (int i = 0; i <= 17; i++)
            {
                var b = Kit.Button(items.transform, i.ToString());
                var go = b.gameObject;
                b.onClick.AddPersistentListener(() => help.SetNextStoryItemIndex(go));
                b.onClick.AddPersistentListener(scena.GoToNextScene);
                Kit.Tmp(go.transform, "Text", i.ToString());
            }
            var scenes = Kit.Obj(main, "TestCoshka");
            scenes.AddComponent<DeleteIfNotTesteric>();
            for (int i = 0; i < 3; i++)
            {
                // Persistent listeners by index, as HelpTest switches them: 0 picks the scene; 1-2 play it at once
                // (without story items); 3 shows the story-item buttons.
                var b = Kit.Button(scenes.transform, i.ToString());
                var go = b.gameObject;
                b.onClick.AddPersistentListener(() => help.SetNextSceneParam(go));
                b.onClick.AddPersistentListener(scena.GoToNextScene);
                b.onClick.AddPersistentListener(() => items.SetActive(false));
                b.onClick.AddPersistentListener(() => items.SetActive(true));
                Kit.Tmp(go.transform, "Text");
            }
            var fps = Kit.Tmp(c, "FPS");
            fps.gameObject.AddComponent<HUDFPS>();

            languageManager.arrAllMeniWithLanguage = new[] { main, startLanguage.gameObject, insertName.gameObject, optionsPanel.gameObject };

            MainMenuShop.Build(c);
        }

        /// <summary>A language button named by its code, with the selection mark as child 0.</summary>
        static Button LanguageButton(Transform parent, string path, AplicationOptionController options)
        {
            var b = Kit.Button(parent, path);
            b.image.sprite = Kit.Blank(b.name);
            Kit.Obj(b.transform, "Selected", false);
            var go = b.gameObject;
            b.onClick.AddPersistentListener(() => options.SetLanguage(go));
            b.onClick.AddPersistentListener(options.RealSetLanguage);
            return b;
        }

        /// <summary>A name input field; its text component (the label the name is read from) shows what is typed.</summary>
        static TextMeshProUGUI NameField(Transform parent, string path)
        {
            var field = Kit.Obj(parent, path).AddComponent<TMP_InputField>();
            var text = Kit.Tmp(field.transform, "Text Area/Text");
            field.onEndEdit.AddListener(s => text.text = s);
            return text;
        }
    }
}
