// Stand-in for the persistent objects of the Unity scene "Loading" (each keeps itself with DontDestroyOnLoad in Awake):
// ZenvirixCMS (ad/analytics bridge, with Input and NotificationLogic), SoundManager with its named sources,
// InAppPurchaser, and InternetManager with its no-internet panel.
using Blog;
using UnityEngine;
using UnityEngine.Audio;

namespace Scenes
{
    public static class Persistent
    {
        // The effect sources that SoundManager.Awake finds by name.
        static readonly string[] sources = { "Clock", "Phone", "Bell", "Calling", "DoorNock", "DoorNockLight", "DoorBell",
            "DoorOpen", "PhoneSMS", "WriteOnPaper", "Kiss", "Samar", "PhotoCamera", "PhoneEndCall", "DoorBoom", "BoxOpen",
            "GlassBroken", "ThunderLight", "Wind", "AiWarning", "DoorLock", "CrunchingTwigs", "CastSpell", "PhoneVibration",
            "ShatterDeskGlass", "Click_Interface", "Click_Choiceser", "Click_Next", "OpenCloseDoor", "OpenCloseDoor2",
            "SeaWaves", "WalkOnSnow", "DoorBells", "KeysFallTable", "Cheers", "PolicePickUp", "BookFall", "Owl", "Bark",
            "DogCrying", "DogGrowling", "Slap", "Martini", "Gunshot", "Siren", "Car", "TireSqueel", "ChildLaugh",
            "JumpWater", "Safe", "WomenShoe1", "Waves", "Scream" };

        public static void Build()
        {
            var cms = Kit.Obj("ZenvirixCMS");
            Kit.Add<ZenvirixCMS>(cms, "trailerNewChapterLink", "https://www.youtube.com/watch?v=blog-new-chapter");
            cms.AddComponent<NotificationLogic>();

            var sound = Kit.Obj("SoundManager");
            // Unity gives AudioClip no public constructor; clips come from assets or
            // AudioClip.Create. This stub builds one from a name.
            foreach (var name in sources)
                Kit.Add<AudioSource>(Kit.Obj(sound, name), "clip", new AudioClip(name), "playOnAwake", false);   // a blank effect
            // the music: looping sources that play when SoundManager enables them
            var one = Kit.Add<AudioSource>(Kit.Obj(sound, "MusicOne"), "loop", true);
            one.clip = (AudioClip)Resources.Load(GlobalVariables.projectName + "/Audio/MainTheme");
            var two = Kit.Add<AudioSource>(Kit.Obj(sound, "MusicTwo"), "loop", true);
            // In Unity, scripts cannot construct AudioMixer or AudioMixerSnapshot. This stub
            // allows it, so these are empty objects.
            Kit.Add<SoundManager>(sound, "audioMixer", new AudioMixer(), "oneSnapshot", new AudioMixerSnapshot(),
                "twoSnapshot", new AudioMixerSnapshot(), "oneSnapshotAudio", one, "twoSnapshotAudio", two);

            Kit.Add<InAppPurchaser>(Kit.Obj("InAppPurchaser"));

            var internet = Kit.Obj("InternetManager");
            var panel = Kit.Obj(internet, "Canvas/NoInternetPanel", false);
            var panels = panel.AddComponent<InternetPanels>();
            panels.noInternet = Kit.Text(panel.transform, "NoInternet");
            panels.exitApp = Kit.Text(panel.transform, "Exit/Text");
            Kit.Button(panel.transform, "Exit", panels.ExitApp);
            Kit.Add<InternetManager>(internet, "noInternetPanel", panel);
        }
    }
}
