// Stand-in for the Android bridge (AndroidJavaClass/AndroidJavaObject) and Handheld. The Java side (the ad/analytics CMS
// activity, notifications, share) is not rebuilt: each call is logged, and where the Java side answers, it answers as
// an SDK whose ads are always ready and close at once, by a message to the "ZenvirixCMS" object on the next frame.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            switch (methodName)
            {
                case "startAd": Answer("OnStartAdCallback", (string)args[0]); break;
                case "isActionLoaded": Answer("isActionLoadedResult", "Ready#" + args[0]); break;
                case "startAction": if ((string)args[0] == "Reward") Answer("RewardFinished", "100"); break;
                case "getCurrentTimeFromServer": Answer("CurrentTime", DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture)); break;
                case "getNativeId": Answer("NativeAdsResults", "native-placement"); break;
            }
        }

        static void Answer(string method, string arg)
        {
            Engine.Post(() =>
            {
                GameObject cms = GameObject.Find("ZenvirixCMS");
                if (cms != null) cms.SendMessage(method, arg);
            });
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject(fieldName);
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
    }
}
