/*
 * Tests how the game starts: the Loading scene's progress bars, the no-internet and ad-consent
 * panels, the Arabic shaping of the panel texts, and how the console player handles a bad command.
 * Offline sets BLOG_INTERNET to "none" so the game sees no connection, or removes the variable
 * again. Each test that turns it on restores it in a finally block, so later tests start online.
 */
using System;
using UnityEngine;
using Xunit;

namespace Blog.Tests
{
    // The Loading scene, its three bars, the persistent objects, the no-internet and ad-consent panels.
    public class StartTests
    {
        const string Panel = "InternetManager/Canvas/NoInternetPanel";

        /// <summary>
        /// Passing null removes the variable rather than setting it to an empty value.
        /// </summary>
        static void Offline(bool off) { Environment.SetEnvironmentVariable("BLOG_INTERNET", off ? "none" : null); }

        [Fact]
        public void TheBarsFillThenTheMainMenuLoadsWithThePersistentObjects()
        {
            Game.Start();
            Assert.Equal("Loading", Host.Scene);
            // Right after start the in-app bar already reads 0.9; a second later it is full and
            // the start-ad bar has moved off zero.
            Assert.Contains("Canvas/LoadingInApp: 0.9", Host.Look());
            Host.Wait(1);
            string look = Host.Look();
            Assert.Contains("Canvas/LoadingInApp: 1.00", look);
            Assert.DoesNotContain("Canvas/LoadingStartAd: 0.00", look);
            Host.Wait(4);
            Assert.Equal("MainMenu", Host.Scene);
            Assert.DoesNotContain("NoInternetPanel", Host.Look());
        }

        [Fact]
        public void WithoutInternetTheNoInternetPanelWaitsAndGoesOnWhenReachable()
        {
            try
            {
                Offline(true);
                Game.Start();
                string look = Host.Look();
                // Look writes the panel's line break as a backslash followed by n.
                Assert.Contains(Panel + "/NoInternet: No Internet connection!\\nPlease turn on your data or WiFi.", look);
                Assert.Contains(Panel + "/Exit/Text: Exit the app", look);
                // While offline, loading does not move on: after five seconds the scene is still
                // Loading and the bar is at 0.00.
                Host.Wait(5);
                Assert.Equal("Loading", Host.Scene);
                Assert.Contains("Canvas/LoadingInApp: 0.00", Host.Look());
                // Once the connection is back, the panel is gone within two seconds and the menu
                // follows.
                Offline(false);
                Host.Wait(2);
                Assert.DoesNotContain("NoInternetPanel", Host.Look());
                Host.Wait(5);
                Assert.Equal("MainMenu", Host.Scene);
            }
            finally { Offline(false); }
        }

        [Fact]
        public void ThePlayerAnswersAWaitWithoutANumberWithItsCommands()
        {
            Game.NewSave();
            // The player reads its save folder from BLOG_DATA_DIR and its commands from standard
            // input.
            Environment.SetEnvironmentVariable("BLOG_DATA_DIR", Game.DataDir);
            // A wait with a non-numeric argument makes the player print its command list, and quit
            // ends the session.
            Console.SetIn(new System.IO.StringReader("wait x\nquit\n"));
            try
            {
                // The entry point of the Player assembly is invoked by reflection with empty
                // arguments, and its printed output is captured.
                var main = System.Reflection.Assembly.Load("Player").EntryPoint;
                Assert.Contains("commands: look", Game.Output(() => main.Invoke(null, new object[] { new string[0] })));
            }
            finally { Environment.SetEnvironmentVariable("BLOG_DATA_DIR", null); }
        }

        [Fact]
        public void ThePanelsTextsAnUnpaidRemoveAdsAndExitQuits()
        {
            try
            {
                Offline(true);
                Game.Start();
                string look = Host.Look();
                Assert.Contains("Canvas/AdConsentPanel/Question: Do you want to turn on Ad Personalization?", look);
                Assert.Contains("Canvas/AdConsentPanel/Yes/Text: Yes, continue playing", look);
                Assert.Contains("Canvas/AdConsentPanel/RemoveAds/Text: Remove Ads", look);
                Assert.Contains("Canvas/AdConsentPanel/No/Text: No, exit the app", look);
                Assert.Contains(Panel + "/NoInternet: No Internet connection!", look);

                // Host.Click returns "clicked" plus the path when the element took the click; the
                // unpaid RemoveAds grants neither the flag nor any coins.
                Assert.Equal("clicked Canvas/AdConsentPanel/RemoveAds", Host.Click("Canvas/AdConsentPanel/RemoveAds"));
                Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds", 0));
                Assert.Equal(0, PlayerPrefs.GetInt("Coins", 0));

                Assert.Equal("clicked Canvas/AdConsentPanel/Yes", Host.Click("Canvas/AdConsentPanel/Yes"));
                Assert.DoesNotContain("AdConsentPanel", Host.Look());
                Assert.False(Application.quitRequested);
                // Exit asks the application to quit.
                Host.Click(Panel + "/Exit");
                Assert.True(Application.quitRequested);
            }
            finally { Offline(false); }
        }

        [Fact]
        public void InArabicTheNoInternetPanelsTextsAreShaped()
        {
            try
            {
                Offline(true);
                Game.NewSave();
                // Only the language is saved before the restart, so the panel shows Arabic labels,
                // which are compared after the same ArabicFixer shaping.
                PlayerPrefs.SetString("choosenLanguage", "_ar");
                PlayerPrefs.Save();
                Game.Restart();
                Assert.Contains(Panel + "/Exit/Text: " + ArabicSupport.ArabicFixer.Fix("الخروج من التطبيق", false, false), Host.Look());
            }
            finally { Offline(false); }
        }
    }
}
