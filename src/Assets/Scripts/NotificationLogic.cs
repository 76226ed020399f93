/*
 * Schedules and cancels Android local notifications for story chapters, and keeps in PlayerPrefs
 * when each chapter's wait began and how long it lasts. SetChapterTime records a chapter's start
 * once and schedules a notification keyed "chapter" plus the name; its id and text come from
 * lookup tables, and its delay comes from GetChapterDurationInSeconds. CheckChapterTime adds that
 * start (created on the first call) to the duration to get the seconds left. GetFormatedTime turns
 * such a count into a padded display string. Native calls go through the current Unity activity,
 * and exceptions there are only logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NotificationLogic : MonoBehaviour
{
    /// <summary>
    /// Maps a notification key to the integer id passed to the activity. It is filled on the first
    /// getId call and kept afterwards.
    /// </summary>
    private Dictionary<string, int> dicNotifikacijeID;
    private Dictionary<string, string> dicNotifikacijeText;

    private Dictionary<string, int> dicNotifikacijeSecond;
    /// <summary>
    /// Fallback wait in hours. getSecond converts it to seconds (3 * 60 * 60 = 10800) for chapter
    /// names that have no table entry.
    /// </summary>
    private int defaultDuration = 3;//Hour

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Resolves the key to an id and localized text, then asks the Java activity to post it after
    /// secDuration seconds. A given key keeps the same id, so CloseNotification can cancel it.
    /// </summary>
    public void SendNotification(string text, int secDuration)
    {
        Debug.Log("......................................................SendNotification " + text + " : " + DateTime.Now.AddSeconds(secDuration).ToString());

        try
        {
            int id = getId(text);
            text = getText(text);
            Debug.Log("+++++++++++++++++++++++++++++++ Saljem notifikaciju: " + text + " - za period: " + secDuration + " s  ; id = " + id);

            // The using blocks release the Java references after the call.
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj_Activity.Call("sendNotification", text, secDuration, id);
                }
            }
        }
        catch
        {
            // Any exception from the lookups or the Java call is swallowed and only logged, so
            // callers never see a failure.
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Saljem notifikaciju: " + text + " - za period: " + secDuration + " s");
        }
    }

    /// <summary>
    /// Cancels by id alone; the text is resolved only for the log line.
    /// </summary>
    public void CloseNotification(string text)
    {
        Debug.Log("......................................................closeNotification " + text);

        try
        {
            int id = getId(text);
            text = getText(text);
            Debug.Log("+++++++++++++++++++++++++++++++ Zatvaram notifikaciju: " + text + " ; id = " + id);

            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    obj_Activity.Call("cancelNotification", id);
                }
            }
        }
        catch
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! ERROR Zatvaram notifikaciju: " + text);
        }
    }

    private int getId(string text)
    {
        if (dicNotifikacijeID == null)
        {
            dicNotifikacijeID = new Dictionary<string, int>();
            dicNotifikacijeID.Add("chapter2", 1112332);
            dicNotifikacijeID.Add("chapter3", 1112333);
            dicNotifikacijeID.Add("chapter4", 1112334);
            dicNotifikacijeID.Add("chapter5", 1112335);
            dicNotifikacijeID.Add("chapter6", 1112336);
            dicNotifikacijeID.Add("chapter7", 1112337);
            dicNotifikacijeID.Add("chapter8", 1112338);
            dicNotifikacijeID.Add("chapter9", 1112339);
            dicNotifikacijeID.Add("chapter10", 1112340);
            dicNotifikacijeID.Add("chapter11", 1112341);
            dicNotifikacijeID.Add("chapter12", 1112342);
            dicNotifikacijeID.Add("chapter13", 1112343);
            dicNotifikacijeID.Add("chapter14", 1112344);
            dicNotifikacijeID.Add("chapter15", 1112345);
            dicNotifikacijeID.Add("chapter16", 1112346);
            dicNotifikacijeID.Add("chapter17", 1112347);
            dicNotifikacijeID.Add("chapter18", 1112348);
            dicNotifikacijeID.Add("chapter19", 1112349);
            dicNotifikacijeID.Add("chapter20", 1112350);
        }
        // A key without an entry falls back to a fixed id instead of throwing.
        if (dicNotifikacijeID.ContainsKey(text))
            return dicNotifikacijeID[text];
        else
            return 1112334;
    }

    /// <summary>
    /// Keyed by the bare chapter name such as "2", not "chapter2". Values are seconds.
    /// </summary>
    private int getSecond(string text)
    {
        if (dicNotifikacijeSecond == null)
        {
            dicNotifikacijeSecond = new Dictionary<string, int>();
            dicNotifikacijeSecond.Add("2", 120);
            dicNotifikacijeSecond.Add("3", 60);
            dicNotifikacijeSecond.Add("4", 300);
            dicNotifikacijeSecond.Add("5", 1500);
            dicNotifikacijeSecond.Add("6", 3600);
            dicNotifikacijeSecond.Add("7", 7200);
        }
        if (dicNotifikacijeSecond.ContainsKey(text))
            return dicNotifikacijeSecond[text];
        else
            return defaultDuration * 60 * 60;
    }

    /// <summary>
    /// Rebuilt on every call so the chapter entries take the current
    /// LanguageManager.chapterUnlocked value. Any unknown key gets the backGame text.
    /// </summary>
    private string getText(string text)
    {
        if (dicNotifikacijeText == null)
        {
            dicNotifikacijeText = new Dictionary<string, string>();
        }
        else
        {
            dicNotifikacijeText.Clear();
        }

        dicNotifikacijeText.Add("backGame", "Back to story!");
        dicNotifikacijeText.Add("chapter2", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter3", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter4", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter5", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter6", LanguageManager.chapterUnlocked);
        dicNotifikacijeText.Add("chapter7", LanguageManager.chapterUnlocked);

        if (dicNotifikacijeText.ContainsKey(text))
            return dicNotifikacijeText[text];
        else
            return dicNotifikacijeText["backGame"];
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
        }
    }

    public void SetChapterTime(string chapterName)
    {
        // The presence of this key alone marks the chapter's notification as already scheduled, so
        // repeated calls schedule it only once.
        string prefKey = "Notify_Time_Chapter_" + chapterName;
        if (PlayerPrefs.HasKey(prefKey))
        {
            Debug.Log("Vec je podeseno vreme za chapter_" + chapterName);
        }
        else
        {
            // Prefixes "chapter" so that getId and getText find entries such as "chapter2", while
            // the duration lookup uses the bare name.
            SendNotification("chapter" + chapterName, GetChapterDurationInSeconds(chapterName));
            PlayerPrefs.SetString(prefKey, DateTime.Now.ToString());
            PlayerPrefs.Save();
        }

    }

    public DateTime GetChapterTime(string chapterName)
    {
        Debug.Log("GetChapterTime");
        string prefKey = "Notify_Time_Chapter_" + chapterName;
        if (PlayerPrefs.HasKey(prefKey))
        {
            string t = PlayerPrefs.GetString(prefKey);
            // Parsed with the current culture, which matches the DateTime.Now.ToString() text
            // written by SetChapterTime.
            DateTime d = DateTime.Parse(t);

            return d;
        }

        // The first call starts the chapter's timer and schedules its notification, so the current
        // time is returned as the start.
        SetChapterTime(chapterName);


        return DateTime.Now;
    }

    public void SetChapterDuration(string chapterName, int sec)
    {
        // A stored value takes precedence over getSecond's table in GetChapterDurationInSeconds.
        // It doesn't touch a notification that was already sent.
        string prefKey = "Notify_Duration_Chapter_" + chapterName;
        PlayerPrefs.SetInt(prefKey, sec);
        PlayerPrefs.Save();
    }

    public int GetChapterDurationInSeconds(string chapterName)
    {
        string prefKey = "Notify_Duration_Chapter_" + chapterName;
        if (PlayerPrefs.HasKey(prefKey))
        {
            return PlayerPrefs.GetInt(prefKey);
        }

        return getSecond(chapterName);
    }

    /// <summary>
    /// Seconds until start plus duration. For example, a start of 10:00:00 with 120 s and a current
    /// time of 10:01:30 gives 30. The result goes negative once that time has passed, and the int
    /// cast truncates toward zero.
    /// </summary>
    public int CheckChapterTime(string chapterName)
    {
        DateTime now = DateTime.Now;

        DateTime start = GetChapterTime(chapterName);
        int duration = GetChapterDurationInSeconds(chapterName);
        start = start.AddSeconds(duration);


        int secondsLeft = (int)(start - now).TotalSeconds;

        return secondsLeft;
    }


    /// <summary>
    /// For example, 45 gives "45 s" and 125 gives "02:05 min". 3725 gives 1 hour and 125 / 60 = 2
    /// minutes, so "1:02 h"; the hour form drops the seconds.
    /// </summary>
    public string GetFormatedTime(int second)
    {
        if (second < 60)
        {
            return CheckBitNumber(second) + " s";
        }
        else if (second < 3600) // manje od 1 h
        {
            int min = second / 60;
            int rest = second % 60;
            return CheckBitNumber(min) + ":" + CheckBitNumber(rest) + " min";
        }
        else
        {
            int h = second / (3600);
            int restMinutes = (second % 3600) / 60;
            return h + ":" + CheckBitNumber(restMinutes) + " h";
        }
    }

    /// <summary>
    /// Values below 10 get a leading zero, so 7 becomes "07". Values of 10 and up are unchanged.
    /// </summary>
    public string CheckBitNumber(int value)
    {
        if (value < 10)
        {
            return "0" + value;
        }
        else
            return value.ToString();
    }
}
