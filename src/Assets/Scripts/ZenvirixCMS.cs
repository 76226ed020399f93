using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using System.Globalization;
using Firebase;
using Firebase.Messaging;
using Firebase.DynamicLinks;
using Blog;

#if UNITY_IOS
using UnityEngine.iOS;
#endif
#if PLATFORM_ANDROID
using UnityEngine.Android;
#endif
[RequireComponent(typeof(Input))]
public class ZenvirixCMS : MonoBehaviour
{
    public static string nativePlacmentID = "null";
    private string statusText;
    private string optionID;
    private string fieldID;
    private static ZenvirixCMS instance;
    public static bool cmsReady;
    public static bool bannerReady;
    public bool transferObjectsBetweenScenes = true;

    public delegate void StartAdFinished();

    public static event StartAdFinished OnStartAdFinished;

    public static void StartAdFinishedEvent()
    {
        if (OnStartAdFinished != null)
            OnStartAdFinished();
    }

    public delegate void StartAdReady();

    public static event StartAdReady OnStartAdReady;

    public static void StartAdReadyEvent()
    {
        if (OnStartAdReady != null)
            OnStartAdReady();
    }

    public string trailerNewChapterLink;
    private EditorScrollItem itemToUnlock;

    [HideInInspector]
    public Button buttonToDisable;

    public static ZenvirixCMS Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
            }
            return instance;
        }

    }

    void Awake()
    {


        gameObject.name = this.GetType().Name;

        if (transferObjectsBetweenScenes)
        {
            DontDestroyOnLoad(gameObject);
            if (GameObject.FindObjectsOfType(GetType()).Length > 1)
            {
                DestroyImmediate(gameObject);
            }
        }

    }

    // Use this for initialization
    void Start()
    {
        GetNativeAdID();

        StartFireBase();
    }

    void Logger(string text)
    {
        Debug.Log(text);

    }

    void onCMSReady(string msg)
    {

        switch (msg)
        {
            case "true":
                cmsReady = true;
                statusText = "CMS je inicijalizovan :)";
                break;
            case "false":
                statusText = "Doslo je do greske, CMS jos uvek nije inicijalizovan!";
                cmsReady = false;
                break;
        }

        Logger(statusText);
    }


    void OnStartAdCallback(string msg)
    {
        
     
            StartAdFinishedEvent();

            Logger(msg);
    }

    public void TurnOffUserInteraction()
    {
        Logger("TurnOffUserInteraction");
        Input.TurnOffUserInteraction();
    }
    public void TurnOnUserInteraction()
    {
        Logger("TurnOnUserInteraction");
        Input.TurnOnUserInteraction();
    }

  


    void ValueFromServer(string msg)
    {
        string[] values = msg.Split('#');
        string optionID = values[0];
        string fieldID = values[1];
        string value = values[2];

        statusText = "Procitana vrednost za option:" + optionID + " i field:" + fieldID
            + " sa servera je: " + value;
        switch (fieldID)
        {
            case "dailyReward":
                break;

            case "facebookPostReward":
                break;

            default:
                break;
        }
        Logger(statusText);

    }

    void BannerAlert(string message)
    {
        switch (message)
        {
            case "Ready":
                statusText = "Banner ready!";
                bannerReady = true;
                break;
            case "Unavailable":
                statusText = "Banner unavailable!";
                break;

        }

        Logger(statusText);
    }

    void RewardFinished(string amount)
    {
        string rewardText = string.Empty;

        if (amount != string.Empty && itemToUnlock != null)
        {
            itemToUnlock.UpdateUnlocks();
            itemToUnlock.DeactivateUnlockPanel();
        }
        else if (amount != string.Empty && ChapterPreview.instance != null)
        {
            GlobalVariables.storyBook.SetChapterUnlockAtIndex(PlayerPrefs.GetInt("ChapterReward"));
            ChapterPreview.instance.RemoveLock();
        }

        statusText = "Reward finnished " + rewardText;
        Logger(statusText);

        
    }

    public void TestReward()
    {
        RewardFinished("100");
    }


    void isActionLoadedResult(string fullMessage)
    {
        string[] s = fullMessage.Split('#');
        string flag = s[0];
        string actionName = s[1];
        if (actionName == "Reward")
        {
            
            switch (flag)
            {

            
                case "Ready":

                    buttonToDisable.gameObject.SetActive(true);
                    break;
                case "NotReady":
                    buttonToDisable.gameObject.SetActive(false);
                    buttonToDisable = null;
                    break;
            }
        }
        else if (actionName == "Start")
        {
            switch (flag)
            {

                case "Ready":
                    StartAdReadyEvent();
                    break;
                case "NotReady":
                    statusText = "No video available";
                    
                    break;
            }

        }
        else
        {
            switch (flag)
            {

                case "Ready":
                    statusText = "Action sa imenom: " + actionName + " je dostupan";
                    break;
                case "NotReady":
                    statusText = "Action sa imenom: " + actionName + " nije dostupan";
                    break;
            }
        }
        
        Logger(statusText);
    }

    void CurrentTime(string date)
    {

        DateTime dateOnServer = DateTime.ParseExact(date, "dd.MM.yyyy HH:mm:ss",
                                       CultureInfo.InvariantCulture);

        statusText = "Trenutno vreme na serveru je: " + dateOnServer.ToString();
        Logger(statusText);


    }

    public void ShowBanner(string actionName)
    {
        statusText = "Kliknut je ShowBanner";
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("showBanner", actionName);
                   
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    public void HideBanner()
    {
        statusText = "Kliknut je HideBanner";
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("hideBanner");
                   
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    public void GetCurrentTimeFromServer()
    {
        statusText = "Kliknuto je GetCurrentTimeFromServer";
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("getCurrentTimeFromServer");
                   
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    public void EnableAds(string enable)
    {
        statusText = "Poslata pruka za ukljucivanje reklama " + enable;
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("enableAds", enable);
                    
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    public void StartAd(string actionName)
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            statusText = "Kliknut je StartCMSAction za " + actionName;
            Logger(statusText);

            try
            {
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        activity.Call("startAd", actionName);
                        
                    }
                }
            }
            catch
            {
                Logger("Error Contacting Android!");
            }
        }
        else
        {
            OnStartAdCallback("Start");
        }
    }
    

    public void StartCMSAction(string actionName)
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0 || actionName.ToLower() == "reward")
        {
            statusText = "Kliknut je StartCMSAction za " + actionName;
            Logger(statusText);

            try
            {
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        activity.Call("startAction", actionName);
                        
                    }
                }
            }
            catch
            {
                Logger("Error Contacting Android!");
            }
        }
        
    }

    public void IsActionLoaded(string actionName)
    {
        statusText = "Kliknut je isActionLoaded za ID " + actionName.ToString();
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("isActionLoaded", actionName.ToString());
                    
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    public void GetValueFromServer(string optionName, string valueName)
    {
        statusText = "Kliknut je GetValueFromServer sa optionName-om: : " + optionName.ToString() + " valueName-om: " + valueName.ToString();
        Logger(statusText);

        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("getValue", optionName, valueName);
                    
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    ////////////////***** Deprecated Functions ****///////////////////// 
    [System.Obsolete]
    void VideoADAlert(string message)
    {
        switch (message)
        {
            case "Ready":
                statusText = "VIDEO IS READY";
                break;
            case "NotReady":
                statusText = "VIDEO IS NOT READY";
                statusText = "Video nije dostupan";
                break;
            case "Started":
                statusText = "VIDEO AD STARTED";
                break;
            case "Ended":
                statusText = "VIDEO AD ENDED";
                break;
            case "Reward":
                statusText = "Dobio si nagradu od XXX coin-a";
                break;

        }
        Logger(statusText);
    }

    [System.Obsolete]
    void InterstitialStatus(string fullMessage)
    {
        string[] s = fullMessage.Split('#');
        string flag = s[0];
        string id = s[1];
        switch (flag)
        {
            case "Ready":
                statusText = "Interstitial sa ID-jem: " + id + " je dostupan";
                break;
            case "NotReady":
                statusText = "Interstitial sa ID-jem: " + id + " nije dostupan";
                break;
        }
        Logger(statusText);
    }



    [System.Obsolete]
    void ReturnedValueFromServer(string msg)
    {
        string[] values = msg.Split('#');
        string value = values[0];
        string optionID = values[1];
        string fieldID = values[2];
        switch (optionID)
        {
            case "10":

                switch (fieldID)
                {
                    case "83":
                        statusText = "Procitana vrednost 1 sa servera je: " + value + " , za optionID: " + optionID + " , za fieldID: " + fieldID;
                        break;

                    case "102":
                        statusText = "Procitana vrednost 2 sa servera je: " + value + " , za optionID: " + optionID + " , za fieldID: " + fieldID;
                        break;

                    default:
                        break;
                }
                break;

            case "12":
                switch (fieldID)
                {
                    case "100":
                        statusText = value + " , optionID: " + optionID + " , fieldID: " + fieldID;
                        break;

                    default:
                        break;
                }
                break;

            default:
                break;
        }
    }

    [System.Obsolete]
    public void ShowBanner(int ID)
    {
        statusText = "Kliknut je ShowBanner";

        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("showBanner");
                    
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    [System.Obsolete]
    public void SetOptionID(int option_ID)
    {
        optionID = option_ID.ToString();
    }

    [System.Obsolete]
    public void SetFieldID(int field_ID)
    {
        fieldID = field_ID.ToString();
    }

    [System.Obsolete]
    public void ShowVideoAd(int ID)
    {
    }

    [System.Obsolete]
    public void IsVideoReady(int ID)
    {
        statusText = "Kliknut je isVideoReady za ID " + ID.ToString();
        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("isVideoReady", ID.ToString());
                    
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    [System.Obsolete]
    public void IsInterstitialReady(int ID)
    {

        statusText = "Kliknut je IsInterstitialReady za ID " + ID.ToString();
        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("IsInterstitialReady", ID.ToString());
                    
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    [System.Obsolete]
    public void GetValueFromServerWithValues(int option_ID, int field_ID)
    {
        statusText = "Kliknut je GetValueFromServer sa optionID-jem: " +
            option_ID.ToString() + " , i fieldID-jem: " + field_ID.ToString();
        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("getValueFromServer", option_ID.ToString(), field_ID.ToString());
                    
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    [System.Obsolete]
    public void GetValueFromServer()
    {
        statusText = "Kliknut je GetValueFromServer sa optionID-jem: " +
            this.optionID.ToString() + " , i fieldID-jem: " + this.fieldID.ToString();
        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("getValueFromServer", this.optionID.ToString(), this.fieldID.ToString());
                    
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    [System.Obsolete]
    public void ShowZenvirixCMSInterstial(int ID)
    {
        statusText = "Kliknut je ShowInterstial/VideoAd sa ID-jem: " + ID.ToString();
        try
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("ShowZenvirixCMSInterstitial", ID.ToString());
                   
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    public string unlockAllPrice = "5.99$";


    public void PriceInApp(string message)
    {
        string[] split_message = message.Split(new string[] { "#" },
                                                StringSplitOptions.None);

        if (split_message.Length > 0)
        {
            if (split_message[0] == "unlockAll")
            {
                unlockAllPrice = split_message[1];
            }
        }


        Debug.Log("unlockAllPrice : " + unlockAllPrice);


    }


    public void InAppPurchased(string message)
    {
        Debug.Log("InAppPurchased: " + message);

        if (message == "RemoveAds")
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
            HideBanner();
            InAppPurchaser.RemoveAdsEvent();
            GameObject.Find("Canvas").GetComponent<ScenaControler>().SetRemoveAds();
        }
        else if (message == "unlockAll")
        {
       
            InAppPurchased("RemoveAds");

            PlayerPrefs.SetInt("unlockAll", 1);
            PlayerPrefs.Save();


            RewardFinished("100");
        }
    }

    public void ShowAd(string akcija)
    {
        Instance.StartCMSAction(akcija);
    }



    public void Buy(string product)
    {

    }

    public void BuyUnlockAll()
    {
        Buy("unlockAll");
    }

    public void BuyRemoveAds()
    {
        Buy("RemoveAds");
    }

    public void Restore()
    {
        Buy("Restore");
    }

    public void FlurryEvent(string logEvent)
    {
        Debug.Log("Saljemo FLURRY EVENT: " + logEvent);
        
        AndroidExtension.CallMethod("flurryAnalytics", logEvent);
    }

    public void LoadFbVideo(string logEvent)
    {
        Debug.Log("Saljemo Zahtev da se ucita FB VIDEO iz scene: " + logEvent);

        AndroidExtension.CallMethod("LoadFbVideo");
    }

    /*
     *Postavlja PlacmentID Native oglasa koji stigne iz Androida
     */
    public void NativeAdsResults(string placmentID)
    {
        if (placmentID != null)
        {
            nativePlacmentID = placmentID;
            Debug.Log("NativeAdsResults : " + placmentID);
        }
        else
        {
            Debug.LogError("NativeAdsResults : Error: Null value");
        }

    }

    public void GetNativeAdID()
    {
        try
        {
            Debug.Log("Call GetNativeAdID() on WamsReady");
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("getNativeId");
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!");
        }
    }

    public void SaveToAllShared(string message)
    {
        Debug.Log("SaveToAllShared : " + message);
    }


    public void PlayVideoRewardFor(EditorScrollItem esi)
    {
        itemToUnlock = esi;
        StartCMSAction("Reward");
    }

    /*****************
     * 
     * Firebase
     * 
     */

    private Firebase.FirebaseApp firebase;

    private string topic = "Blog_gp";
    private bool firebaseEnabled = false;
    private Firebase.DependencyStatus dependencyStatus =
        Firebase.DependencyStatus.UnavailableOther;

    private void StartFireBase()
    {
        dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
                // Another app instance may have fixed things while this one was
                // running, so check one more time.
                dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                    firebaseEnabled = true;
                }
                else
                {
                    Debug.LogError(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            InitializeFirebase();
            firebaseEnabled = true;
        }
    }

    private void InitializeFirebase()
    {
        firebase = Firebase.FirebaseApp.DefaultInstance;

        Firebase.DynamicLinks.DynamicLinks.DynamicLinkReceived += OnDynamicLink;

        Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
        Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
        string topicName = GeneralGlobalVariables.GetFireBaseTopic();
        Firebase.Messaging.FirebaseMessaging.SubscribeAsync(topicName);
        DebugLog("Firebase Messaging Initialized");
    }

    private void OnDynamicLink(object sender, EventArgs args)
    {
        ReceivedDynamicLinkEventArgs dynamicLinkEventArgs =
                    args as ReceivedDynamicLinkEventArgs;

        FlurryEvent("FirebaseDynamic|" + dynamicLinkEventArgs.ReceivedDynamicLink.Url.OriginalString);
    }

    public void ChangeFireBaseSubscribe()
    {
        string topicName = GeneralGlobalVariables.GetFireBaseTopic();
        Firebase.Messaging.FirebaseMessaging.UnsubscribeAsync(topicName);
        topicName = topic + GeneralGlobalVariables.strMyLanguage;
        Firebase.Messaging.FirebaseMessaging.SubscribeAsync(topicName);
        GeneralGlobalVariables.SetFireBaseTopic(topicName);
    }

    public void OnMessageReceived(object sender, Firebase.Messaging.MessageReceivedEventArgs e)
    {
        DebugLog("Received a new message");

        var notification = e.Message.Notification;
        if (notification != null)
        {
            DebugLog("N title: " + notification.Title);
            DebugLog("N body: " + notification.Body);
        }
        else
        {
            DebugLog("Notifikacija je null");
        }

        if (e.Message.From.Length > 0)
            DebugLog("from: " + e.Message.From);

        if (e.Message.Data.Count > 0)
        {
            DebugLog("data:");
            foreach (System.Collections.Generic.KeyValuePair<string, string> iter in
                     e.Message.Data)
            {
                DebugLog("  " + iter.Key + ": " + iter.Value);


                if (iter.Key == "update")
                {
                    //proverava da li moze da se parsuje poruka u int
                    int result;
                    if (Int32.TryParse(iter.Value, out result))
                    {
                        int lastChapter = GlobalVariables.storyBook.numberOfStoryChapter;
                        if (result > lastChapter)
                        {
                            if (SceneManager.GetActiveScene().name == "MainMenu")
                            {
                                GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowUpdate();
                            }
                            else
                            {
                                PlayerPrefs.SetInt("ShowPopUpUpdate", 1);
                                PlayerPrefs.Save();
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(" !!! Poslata poruka update nema vrednsot int, vec : " + iter.Value);
                    }

                }
            }
        }

    }

    public void OnTokenReceived(object sender, Firebase.Messaging.TokenReceivedEventArgs token)
    {
        DebugLog("Received Registration Token: " + token.Token);

        ChangeFireBaseSubscribe();
    }


    //LOGGER
    public void DebugLog(string s)
    {
        Debug.Log(s);
    }

    public void TestMessageRecive(string key, string value)
    {
        if (key == "update")
        {
            int result;
            if (Int32.TryParse(value, out result))
            {
                int lastChapter = GlobalVariables.storyBook.numberOfStoryChapter;
                if (result > lastChapter)
                {
                    if (SceneManager.GetActiveScene().name == "MainMenu")
                    {
                        GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowUpdate();
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ShowPopUpUpdate", 1);
                        PlayerPrefs.Save();
                    }
                }
            }
            else
            {
                Debug.Log(" !!! Poslata poruka update nema vrednsot int, vec : " + value);
            }
        }

        Debug.Log("Recive topic: " + GeneralGlobalVariables.GetFireBaseTopic());
    }

    public void TestChangeFireBaseSubscribe()
    {
        string topicName = GeneralGlobalVariables.GetFireBaseTopic();
        Firebase.Messaging.FirebaseMessaging.UnsubscribeAsync(topicName);
        topicName = topic + "_Test";
        Firebase.Messaging.FirebaseMessaging.SubscribeAsync(topicName);
        GeneralGlobalVariables.SetFireBaseTopic(topicName);
    }
}
