/*
 * Tests the shop, coin spending, chapter timers, the daily quest, the loyalty award, sharing and
 * remove-ads by driving the running game. Saved writes a returning player's save into PlayerPrefs.
 * Returning does the same, then restarts the game and waits for the main menu, so a test that
 * needs particular coins, dates or quest values calls it before clicking. Dates builds the
 * chapter-date entries that the timer tests pass in. Each test then clicks through Host and checks
 * PlayerPrefs, the Look dump and the chapter states in GlobalVariables.storyBook. A purchase only
 * succeeds when StandardPurchasingModule.PayNext is set before the click.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Blog.Tests
{
    // Shop and coins, chapter unlocks, timers, daily quest and loyalty, share, remove-ads.
    public class ShopTests
    {
        const string Scroll = "Canvas/Chapters/Holder_Chapters/ChapterScroll/Scroll/";
        const string Preview = "Canvas/Chapters/ChapterPreview/";

        /// <summary>A returning player (language and name chosen, loyalty award taken) with these saved preferences.</summary>
        static void Returning(params (string key, object value)[] prefs)
        {
            Saved(prefs);
            Game.Restart();
            // Polls one second at a time, at most 30 times, and stops as soon as the main menu is
            // up; it then waits one more second before the test reads anything.
            for (int n = 0; n < 30 && Host.Scene != "MainMenu"; n++) Host.Wait(1);
            Host.Wait(1);
        }

        /// <summary>The save of a returning player with these preferences, before the game starts.</summary>
        static void Saved(params (string key, object value)[] prefs)
        {
            Game.NewSave();
            PlayerPrefs.SetString("choosenLanguage", "_usa");
            PlayerPrefs.SetString("myname", "Ana");
            PlayerPrefs.SetInt("isAppStarted", 1);
            // LastLaunch 5 marks the loyalty award as already taken, so its pop-up does not cover
            // the menu; a test can override it, since the prefs loop below runs after this line,
            // as the quest test does with 4.
            PlayerPrefs.SetInt("LastLaunch", 5);
            foreach (var (key, value) in prefs)
            {
                // Integers go in with SetInt and everything else as its ToString text, so a
                // DateTime is stored in the current culture's format; the fast-pass test compares
                // against a date formatted the same way.
                if (value is int i) PlayerPrefs.SetInt(key, i);
                else PlayerPrefs.SetString(key, value.ToString());
            }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Chapter(4) returns the path with index [4], the fifth cloned chapter button, which
        /// matches listChapter[4] in the story book.
        /// </summary>
        static string Chapter(int index) { return Scroll + "ButtonEmpty(Clone)[" + index + "]"; }

        /// <summary>The weekly dates of chapters 3 and 4 from now, and chapter 5's a few seconds on.</summary>
        static (string, object)[] Dates(DateTime now, int chapter5Seconds)
        {
            // Chapters 1 and 2 get a date long past, chapter 3 five hours ahead, chapter 4 one day
            // and five hours ahead, and chapter 5 the given number of seconds ahead; these are
            // DateTimes, so Saved stores them as text.
            return new (string, object)[] { ("ChapterCount", 5), ("Chapter_1", new DateTime(2010, 1, 1)), ("Chapter_2", new DateTime(2010, 1, 1)),
                ("Chapter_3", now.AddHours(5)), ("Chapter_4", now.AddDays(1).AddHours(5)), ("Chapter_5", now.AddSeconds(chapter5Seconds)) };
        }

        [Fact]
        public void TheShopShowsCoinsAndPricesAndAnUnpaidBuyGrantsNothing()
        {
            Game.ToMainMenu();
            Host.Click("Canvas/MainMenu/ButtonShop");
            string look = Host.Look();
            Assert.Contains("Canvas/MainMenu/ButtonCoins/Text: 0", look);
            Assert.Contains("Canvas/Shop/Coins1/Price: $", look);
            Assert.Contains("Canvas/Shop/RemoveAds/Title: REMOVE IN-GAME ADS", look);
            // PayNext is not set here, so every one of these product clicks goes unpaid.
            foreach (var item in new[] { "RemoveAds", "UnlockAll", "Vip", "Coins1", "Coins5" })
                Host.Click("Canvas/Shop/" + item);
            Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
            Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
            Assert.False(PlayerPrefs.HasKey("AllClothesUnlocked"));
            Assert.DoesNotContain("Purchase successful", Host.Look());
        }

        [Fact]
        public void EachPaidProductGrantsWhatInAppPurchaserSays()
        {
            Game.ToMainMenu();
            Host.Click("Canvas/MainMenu/ButtonShop");
            int coins = 0;
            // Each pair is a product and the coins it adds; after all eight the running total is
            // 90+250+630+1300+3400+125+325+125 = 6245.
            foreach (var (item, amount) in new[] { ("Coins1", 90), ("Coins2", 250), ("Coins3", 630), ("Coins4", 1300),
                ("Coins5", 3400), ("UnlockAll", 125), ("Vip", 325), ("RemoveAds", 125) })
            {
                // The flag is set again before every click, because each purchase in the loop must
                // be paid.
                StandardPurchasingModule.PayNext = true;
                Host.Click("Canvas/Shop/" + item);
                coins += amount;
                Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
                string look = Host.Look();
                Assert.Contains("Canvas/MainMenu/ButtonCoins/Text: " + coins, look);
                Assert.Contains("Canvas/PopUp/Text: Purchase successful!", look);
                // The success pop-up is closed so that the next product can be clicked.
                Host.Click("Canvas/PopUp/Close");
                // UnlockAll, Vip and RemoveAds each set AllClothesUnlocked, and Vip and RemoveAds
                // also set RemoveAds; coin packs set neither flag.
                Assert.Equal(item == "UnlockAll" || item == "Vip" || item == "RemoveAds" ? 1 : 0, PlayerPrefs.GetInt("AllClothesUnlocked"));
                Assert.Equal(item == "Vip" || item == "RemoveAds" ? 1 : 0, PlayerPrefs.GetInt("RemoveAds"));
            }
        }

        [Fact]
        public void FastPassSpends50CoinsAndTooFewOpensTheShop()
        {
            // 40 coins is below the 50 that the fast pass costs.
            Returning(("Coins", 40));
            Host.Click("Canvas/MainMenu/PlayBtn");
            Host.Click(Chapter(4));
            Host.Click(Preview + "Coins");
            Assert.Contains("Canvas/FastPass/Panel/Desc: Read chapter instantly", Host.Look());
            // With too few coins, Purchase opens the shop instead, leaves the coins as they were
            // and does not make the chapter playable.
            Host.Click("Canvas/FastPass/Panel/Purchase");
            string look = Host.Look();
            Assert.Contains("Canvas/Shop/Title: SHOP", look);
            Assert.DoesNotContain(Preview + "Play", look);
            Assert.Equal(40, PlayerPrefs.GetInt("Coins"));

            Host.Click("Canvas/Shop/Close");
            // The coin count is raised directly in PlayerPrefs; the next purchase reads it from
            // there and leaves 60 - 50 = 10.
            PlayerPrefs.SetInt("Coins", 60);
            Host.Click(Preview + "Coins");
            Host.Click("Canvas/FastPass/Panel/Purchase");
            look = Host.Look();
            Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
            Assert.Contains("Canvas/MainMenu/ButtonCoins/Text: 10", look);
            Assert.Contains("button " + Preview + "Play", look);
            // The fast pass rewrites chapter 5's saved date to one long past and turns its state
            // in the book to Unlock.
            Assert.Equal(new DateTime(2010, 1, 1).ToString(), PlayerPrefs.GetString("Chapter_5"));
            Assert.Equal(GlobalEnum.ChapterStatus.Unlock, GlobalVariables.storyBook.listChapter[4].state);
        }

        [Fact]
        public void ARewardedAdOpensTheFreeToUnlockChapter()
        {
            Game.ToMainMenu();
            // Chapter(3) is the free-to-unlock chapter; one click records index 3 in ChapterReward
            // and unlocks the chapter at once.
            Host.Click(Chapter(3));
            Assert.Equal(3, PlayerPrefs.GetInt("ChapterReward"));
            Assert.Contains("button " + Preview + "Play", Host.Look());
            Assert.Equal(GlobalEnum.ChapterStatus.Unlock, GlobalVariables.storyBook.listChapter[3].state);
        }

        [Fact]
        public void LockedChaptersCountDownFromTheServerDateAndOpenWhenTheTimeIsUp()
        {
            Returning(Dates(DateTime.Now, 30));
            // the free-to-unlock timer starts: its local notification is handed to the Android side
            Assert.Contains("currentActivity.sendNotification(", Game.Output(() => Host.Click("Canvas/MainMenu/PlayBtn")));
            string look = Host.Look();
            // Chapter 3 is five hours ahead and shows as 4h once a moment has passed, and chapter
            // 4 at one day five hours shows as 1 day(s), so the labels round down to whole units;
            // chapter 5's 30 seconds show as 00:2 followed by another digit.
            Assert.Contains(Scroll + "ButtonEmpty(Clone)/3/Text: 4h", look);
            Assert.Contains(Scroll + "ButtonEmpty(Clone)/4/Text: 1 day(s)", look);
            Assert.Contains(Scroll + "ButtonEmpty(Clone)/5/Text: 00:2", look);
            Assert.Matches("Slider/TextTime: 0[45]:[0-9]{2} min", look);
            Host.Click(Chapter(4));
            Assert.Contains(Preview + "Locker/Timer/Text: 00:2", Host.Look());
            Assert.Equal(GlobalEnum.ChapterStatus.Lock, GlobalVariables.storyBook.listChapter[4].state);
            // Waiting past the 30 seconds lets the preview's countdown finish, so the state moves
            // from Lock to Unlock and Play appears without another click.
            Host.Wait(30);
            Assert.Equal(GlobalEnum.ChapterStatus.Unlock, GlobalVariables.storyBook.listChapter[4].state);
            Assert.Contains("button " + Preview + "Play", Host.Look());
        }

        [Fact]
        public void APreviewCountdownThatEndsAfterAnotherChapterIsShownLeavesThatChapterAsItIs()
        {
            Returning(Dates(DateTime.Now, 5));
            Host.Click("Canvas/MainMenu/PlayBtn");
            // The countdown starts in chapter 5's preview, and then the End chapter is shown
            // before the five seconds run out.
            Host.Click(Chapter(4));
            Host.Click(Chapter(5));
            Host.Wait(6);
            // When the countdown ends, the chapter now on show keeps its End state and still has
            // no Play button.
            Assert.Equal(GlobalEnum.ChapterStatus.End, GlobalVariables.storyBook.listChapter[5].state);
            Assert.DoesNotContain("button " + Preview + "Play", Host.Look());
        }

        [Fact]
        public void ACounterStartedAfterTheServerTimeIsLostWaitsForIt()
        {
            // the time server answers the menu's first fetch only: the refetch five seconds on copies an unset time
            Saved();
            // BLOG_URL_MAP maps addresses for the game; the original value is kept so it can be
            // restored, and the mapping to an unreachable local port makes every time fetch fail.
            string server = Environment.GetEnvironmentVariable("BLOG_URL_MAP");
            Action<bool> answers = on => Environment.SetEnvironmentVariable("BLOG_URL_MAP", on ? server : "https://www.google.com/=http://127.0.0.1:1/");
            try
            {
                answers(false);
                Game.Restart();
                // Loading gets up to 900 frame steps to reach the menu while the server is down.
                for (int n = 0; n < 900 && Host.Scene != "MainMenu"; n++) Host.Wait(Engine.FrameStep);
                // The server answers for exactly one frame step, which lets the menu's first fetch
                // through; it goes down again before the refetch five seconds later.
                answers(true);
                Host.Wait(Engine.FrameStep);
                answers(false);
                Host.Wait(6);
                // The chapter list opens, and chapter 5's button is present even though the
                // refetch got no time.
                Host.Click("Canvas/MainMenu/PlayBtn");
                Assert.Contains("button " + Chapter(4), Host.Look());
                // With the server back, eleven seconds give the counter time to pick up the time,
                // and chapter 3's label then reads 6 day(s).
                answers(true);
                Host.Wait(11);
                Assert.Contains(Scroll + "ButtonEmpty(Clone)/3/Text: 6 day(s)", Host.Look());
            }
            finally { answers(true); }
        }

        [Fact]
        public void TheDaysQuestShowsItsIndicatorAndTheLoyaltyAwardAdds20Coins()
        {
            // LastLaunch 4 brings back the loyalty pop-up; quest 2 with progress 3, saved today,
            // is kept as today's quest and is shown as complete.
            Returning(("LastLaunch", 4), ("LastQuestDate", DateTime.Now.Date.ToString()), ("CurrentQuest", 2), ("QuestProgress", 3));
            Assert.Equal("Fashion Week", GlobalVariables.currentQuest.title);
            Assert.True(Host.At("Canvas/MainMenu/Quest/Complete").activeSelf);
            string look = Host.Look();
            Assert.Contains("Canvas/PopUp/LoyaltyTitle: Loyalty Award", look);
            // Claiming adds 20 to 0 coins, stores LastLaunch 5, updates the coin label and closes
            // the pop-up.
            Host.Click("Canvas/PopUp/CoinsClaim");
            Assert.Equal(20, PlayerPrefs.GetInt("Coins"));
            Assert.Equal(5, PlayerPrefs.GetInt("LastLaunch"));
            Assert.Contains("Canvas/MainMenu/ButtonCoins/Text: 20", Host.Look());
            Assert.DoesNotContain("LoyaltyTitle", Host.Look());
        }

        [Fact]
        public void ANewDayDrawsAQuestInTheStoryLanguageAndResetsItsProgress()
        {
            // A quest date from yesterday forces a new draw: the saved progress of 3 is reset to
            // 0, and the title comes from the Arabic quest list.
            Returning(("choosenLanguage", "_ar"), ("LastQuestDate", DateTime.Now.Date.AddDays(-1).ToString()), ("QuestProgress", 3));
            var quest = GlobalVariables.currentQuest;
            Assert.Contains(quest.title, new[] { "مظهر جديد", "نجمة الأناقة", "أسبوع الموضة" });
            Assert.Equal(QuestType.OutfitChange, quest.type);
            Assert.Equal(0, quest.currentProgress);
            Assert.False(Host.At("Canvas/MainMenu/Quest/Complete").activeSelf);
            // One quest point after the reset is saved straight away as QuestProgress 1.
            GlobalVariables.AddQuestScore();
            Assert.Equal(1, PlayerPrefs.GetInt("QuestProgress"));
        }

        [Fact]
        public void ShareWritesThePictureInTheSaveFolder()
        {
            Game.ToMainMenu();
            Host.Click("Canvas/MainMenu/ButtonShare");
            var png = File.ReadAllBytes(Path.Combine(Game.DataDir, "ShareScreenShoot.png"));
            // png[..4] takes the first four bytes, which must be the start of the PNG file
            // signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
        }

        [Fact]
        public void APaidRemoveAdsHidesCrossPromoAndPromotionOpensFreeChaptersAndSkipsTheStartAd()
        {
            Game.ToMainMenu();
            Assert.Contains("button Canvas/MainMenu/CrossPromo", Host.Look());
            // Paying for RemoveAds from the menu hides both the cross-promotion button and the
            // RemoveAds button at once.
            StandardPurchasingModule.PayNext = true;
            Host.Click("Canvas/MainMenu/RemoveAds");
            string look = Host.Look();
            Assert.DoesNotContain("CrossPromo", look);
            Assert.DoesNotContain("button Canvas/MainMenu/RemoveAds", look);

            // The restart runs inside Output so the start-up log can be searched for an ad
            // request.
            var log = Game.Output(() =>
            {
                Game.Restart();
                for (int n = 0; n < 30 && Host.Scene != "MainMenu"; n++) Host.Wait(1);
            });
            Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
            Assert.DoesNotContain("startAd(", log);
            Host.Click("Canvas/MainMenu/PlayBtn");
            look = Host.Look();
            // With ads removed, the promotion entry and the countdown slider leave the chapter
            // list, and the free-to-unlock chapter becomes Unlock.
            Assert.DoesNotContain("Teen Story", look);
            Assert.DoesNotContain("Slider", look);
            Assert.Equal(GlobalEnum.ChapterStatus.Unlock, GlobalVariables.storyBook.listChapter[3].state);
        }
    }
}
