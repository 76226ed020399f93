/*
 * Reads the current time from the Date header of an HTTP response to Google and uses it to
 * schedule chapter unlocks, choose the daily quest and offer a coin reward. GetTime runs once from
 * Start. It parses the header into serverTime, writes or extends the "Chapter_N" dates in
 * PlayerPrefs, raises OnTimeLoaded so CoolDownCounter instances can start, and then sets up the
 * quest and its indicators. TimeRefetch then copies InternetManager's time into serverTime every
 * five seconds. ChapterPreview.instance.timeset is the shared flag that other scripts check before
 * they read serverTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace Blog
{
    public class CooldownChecker : MonoBehaviour
    {

        /// <summary>
        /// Stays at the default DateTime (year 1) until GetTime succeeds; CoolDownCounter detects
        /// that state by checking for a year below 2000.
        /// </summary>
        public DateTime serverTime;
        private bool shouldGetQuest;
        public GameObject questCompleteIndicator;
        public GameObject questClaimedIndicator;
        public delegate void TimeLoaded();
        /// <summary>
        /// Static, so counters in any object can subscribe; it is raised only from TimeLoadedEvent,
        /// after a successful GetTime.
        /// </summary>
        public static event TimeLoaded OnTimeLoaded;
        public void TimeLoadedEvent()
        {
            // The null check skips the invocation when nothing has subscribed.
            if (OnTimeLoaded != null)
                OnTimeLoaded();
            ChapterPreview.instance.timeset = true;
            Debug.Log("Okinut TimeLoaded");
        }
        private void Awake()
        {
            // The reward check runs only for players who already have a saved language.
            if (PlayerPrefs.HasKey("choosenLanguage"))
            {
                StartCoroutine(CheckForReward());
            }
        }

        private void Start()
        {
            StartCoroutine(GetTime());
            StartCoroutine(TimeRefetch());
        }


        public IEnumerator CheckForReward()
        {
            // Waits half a second before it reads storyBook and the PopUp object.
            yield return new WaitForSeconds(.5f);
            if (PlayerPrefs.HasKey("LastLaunch"))
            {
                // LastLaunch holds the chapter count at the last award, so the popup shows when
                // the book has grown since then (for example LastLaunch 5 and a book of 6) or when
                // no value is stored.
                if (PlayerPrefs.GetInt("LastLaunch") < GlobalVariables.storyBook.numberOfStoryChapter)
                {
                    GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowCoinAward();
                }
            }
            else
            {
                GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowCoinAward();
            }
        }

        public void AwardCoins()
        {
            // Adds 20 coins and records the current chapter count, so CheckForReward does not
            // offer the award again until more chapters exist.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 20);
            ShopManager.instance.RefreshCoins();
            PlayerPrefs.SetInt("LastLaunch", GlobalVariables.storyBook.numberOfStoryChapter);
            PlayerPrefs.Save();
        }

        // link to receive time from google
        public IEnumerator GetTime()
        {
            UnityWebRequest unityWebRequest = new UnityWebRequest("https://www.google.com/");
            UnityWebRequestAsyncOperation asyncOperation = unityWebRequest.SendWebRequest();
            // Yields each frame until the request finishes.
            while (!asyncOperation.isDone)
            {
                yield return null;
            }

            if (asyncOperation.webRequest.error == null)
            {
                string response;
                asyncOperation.webRequest.GetResponseHeaders().TryGetValue("date", out response);
                // The Date header uses the "ddd, dd MMM yyyy HH:mm:ss GMT" form; it is parsed with
                // the invariant culture and treated as UTC.
                serverTime = DateTime.ParseExact(response, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AssumeUniversal);
                ChapterPreview.instance.timeset = true;

                // timer start
                if (!PlayerPrefs.HasKey("ChapterCount"))
                {
                    Debug.Log("Postavljam datume za chaptere");
                    //pocetni datum u odnosu na koji se gleda vreme se uvek setuje na server time u prvom pokretanju igre za 1. chapter;
                    DateTime firstDate = serverTime;
                    // ChapterCount records how many chapters have a stored date, and its absence
                    // marks the first run.
                    PlayerPrefs.SetInt("ChapterCount", GlobalVariables.storyBook.numberOfStoryChapter);
                    int k = 1;
                    // Chapters 1 and 2 get a fixed past date, so they are open from the start.
                    for (int i = 1; i < 3; i++)
                    {
                        PlayerPrefs.SetString("Chapter_" + i, new DateTime(2010, 1, 1, 0, 0, 0).ToString());
                    }
                    // Chapter i from 3 upward unlocks 7·(i−2) days after the first serverTime:
                    // chapter 3 at +7 days, chapter 5 at +21.
                    for (int i = 3; i < GlobalVariables.storyBook.numberOfStoryChapter + 1; i++)
                    {
                        Debug.Log("Postavljam za chapter: " + i);
                        // Dates are written with the current culture's ToString and read back
                        // elsewhere with DateTime.Parse.
                        PlayerPrefs.SetString("Chapter_" + i, firstDate.AddDays(7 * k).ToString());
                        k++;
                    }
                }
                else
                {
                    // timeset was set to true a few lines above with no yield in between, so this
                    // block runs whenever the else branch is reached.
                    if (ChapterPreview.instance.timeset)
                    {
                        // The date of the last scheduled chapter is the anchor for checking and
                        // extending the schedule.
                        DateTime lastUnlockedChapter = DateTime.Parse(PlayerPrefs.GetString("Chapter_" + PlayerPrefs.GetInt("ChapterCount")));
                        // If that date is before a fixed cutoff, every chapter after ChapterCount
                        // is rescheduled from the current serverTime at 14+7k days: the first at
                        // +21 and the next at +28.
                        if (lastUnlockedChapter < new DateTime(2019, 6, 20, 0, 0, 0))//ako korisnik menja vreme
                        {
                            Debug.Log("Korisnik je varao");
                            int k = 1;
                            for (int i = PlayerPrefs.GetInt("ChapterCount") + 1; i < GlobalVariables.storyBook.numberOfStoryChapter + 1; i++)
                            {
                                PlayerPrefs.SetString("Chapter_" + i, serverTime.AddDays(14 + 7 * k).ToString());
                                k++;
                            }
                            PlayerPrefs.SetInt("ChapterCount", GlobalVariables.storyBook.numberOfStoryChapter);
                        }
                        else //ako je igrac u igri ali je doslo do novog chaptera
                        {
                            Debug.Log("Datumi vec postoje");
                            // New chapters past ChapterCount get dates 7 days apart after the last
                            // stored one; for example, ChapterCount 6 and a book of 8 put chapter
                            // 7 at +7 and chapter 8 at +14.
                            if (GlobalVariables.storyBook.numberOfStoryChapter > PlayerPrefs.GetInt("ChapterCount"))
                            {
                                int k = 1;
                                for (int i = PlayerPrefs.GetInt("ChapterCount") + 1; i < GlobalVariables.storyBook.numberOfStoryChapter + 1; i++)
                                {
                                    PlayerPrefs.SetString("Chapter_" + i, lastUnlockedChapter.AddDays(7 * k).ToString());
                                    k++;
                                }
                                PlayerPrefs.SetInt("ChapterCount", GlobalVariables.storyBook.numberOfStoryChapter);
                            }
                        }
                    }
                }//timer end
                // Raised after the schedule is written, so listeners read complete dates.
                TimeLoadedEvent();

                    //provera za nove kvestove{
                    //ako je serverTime pocetnog dana manji od datuma postavljenog u kvestu &&  novog dana, pribavi novi kvest, inace postoji tekuci kvest 
                if (ChapterPreview.instance.timeset){
                    if (!PlayerPrefs.HasKey("LastQuestDate")) //ako je prva instanca kvestova
                    {
                        Debug.Log("Nema podatka o poslednjem kvestu");
                        // A fixed past date makes the comparison below choose a new quest on the
                        // first run.
                        PlayerPrefs.SetString("LastQuestDate", new DateTime(2010, 1, 1).Date.ToString());
                    }
                    // Compares calendar days only, so a new quest is drawn at most once per UTC
                    // day.
                    if (serverTime.Date > DateTime.Parse(PlayerPrefs.GetString("LastQuestDate")).Date)
                    {
                        Debug.Log("Treba pribaviti novi kvest");
                        shouldGetQuest = true;
                        PlayerPrefs.SetString("LastQuestDate", serverTime.Date.ToString());
                    }
                    else
                    {
                        Debug.Log("Postoji tekuci kvest");
                        GlobalVariables.currentQuest = Parser.GetOnGoingQuest();
                    }

                    if (shouldGetQuest)
                    {
                        GlobalVariables.currentQuest = Parser.GetRandomQuest();
                    }
                    // Progress is read from PlayerPrefs for both a new and an ongoing quest, and
                    // is 0 if the key is missing.
                    GlobalVariables.currentQuest.currentProgress = PlayerPrefs.GetInt("QuestProgress");
                    if (questCompleteIndicator != null)
                    {
                        // Goal met and unclaimed shows the complete indicator; goal met and
                        // claimed shows the claimed one; goal not met hides both.
                        if (GlobalVariables.currentQuest.currentProgress >= GlobalVariables.currentQuest.goal)
                        {
                            if (!GlobalVariables.currentQuest.claimed)
                            {
                                questCompleteIndicator.SetActive(true);
                                questClaimedIndicator.SetActive(false);
                            }
                            else
                            {
                                questCompleteIndicator.SetActive(false);
                                questClaimedIndicator.SetActive(true);
                            }

                        }
                        else
                        {
                            questCompleteIndicator.SetActive(false);
                            questClaimedIndicator.SetActive(false);
                        }
                    }
                }
                //kraj quest refetch
            }// end if
            else
            {
                // On failure serverTime stays unset and OnTimeLoaded is not raised, so counters
                // waiting on the event never start.
                Debug.LogError("Server je nedostupan jer: " + unityWebRequest.error);
            }
        }//end GetTime

        //google timer refetch
        public IEnumerator TimeRefetch()
        {
            while (true)
            {
                // Every five seconds, and only once timeset is true, serverTime is overwritten
                // with InternetManager's value.
                yield return new WaitForSeconds(5f);//refetch interval
                if (ChapterPreview.instance.timeset)
                {
                    serverTime = InternetManager.instance.serverTime;

                }
            }
        }
    }//end  class
}//end namespace
