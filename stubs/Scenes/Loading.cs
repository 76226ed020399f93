// Stand-in for the Unity scene "Loading": the objects, components, fields, listeners and animation events its scripts use.
using Blog;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static class Loading
    {
        public static void Build()
        {
            Persistent.Build();
            Kit.Obj("Aplikacija").AddComponent<Aplikacija>();
            Kit.Obj("LanguageManager").AddComponent<LanguageManager>();

            var canvas = Kit.Obj("Canvas");
            Kit.Add<LogoStart>(canvas, "logo", Kit.Image(canvas.transform, "Logo", false).gameObject);
            // Short times: the bars fill in a few simulated seconds (each step of 0.01 takes a frame).
            Kit.Add<StartLoading>(canvas,
                "loadingBarInApp", Kit.Obj(canvas, "LoadingInApp").AddComponent<Slider>(),
                "loadingBarStartAd", Kit.Obj(canvas, "LoadingStartAd").AddComponent<Slider>(),
                "loadingBarScene", Kit.Obj(canvas, "LoadingScene").AddComponent<Slider>(),
                "inAppTime", 0.3f, "inAppTimeShort", 0.2f, "startAdTime", 2f, "startAdTimeShort", 0.2f);

            // The ad-consent panel: nothing in the scripts opens it, so it is up on the loading screen as the scene opens.
            var consent = Kit.Obj(canvas, "AdConsentPanel");
            var panels = consent.AddComponent<InternetPanels>();
            panels.adPersonalizationQuestion = Kit.Text(consent.transform, "Question");
            panels.yesContinue = Kit.Text(consent.transform, "Yes/Text");
            panels.removeAds = Kit.Text(consent.transform, "RemoveAds/Text");
            panels.noExitApp = Kit.Text(consent.transform, "No/Text");
            Kit.Button(consent.transform, "Yes", () => consent.SetActive(false));
            Kit.Button(consent.transform, "RemoveAds", panels.BuyInApp);
            Kit.Button(consent.transform, "No", panels.ExitApp);
        }
    }
}
