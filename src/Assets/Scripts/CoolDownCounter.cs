/*
 * Counts down the unlock time of one chapter list item and unlocks that chapter when the time runs
 * out. It waits for CooldownChecker's serverTime, either through OnTimeLoaded or at once if
 * ChapterPreview.timeset is already true. It then reads the chapter's unlock date from PlayerPrefs
 * under "Chapter_" plus the object name, and runs a coroutine that updates counter every second.
 * Refresh renames the object to its chapter's name, and SetCoolDown and CoolDown read that name as
 * the key and as a chapter number, so Refresh must run before them.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Blog
{
    public class CoolDownCounter : MonoBehaviour
    {

        public TextMeshProUGUI counter;
        private System.TimeSpan timeTillUnlock;
        private System.DateTime time;
        /// <summary>
        /// One second is subtracted on each pass of CoolDown, which matches its one-second wait.
        /// </summary>
        private System.TimeSpan tick = new System.TimeSpan(0, 0, 1);

        private void Start()
        {
            // Subscribing covers a time that arrives later, and the direct call covers a time that
            // is already loaded, because an event raised before subscribing is not received.
            CooldownChecker.OnTimeLoaded += ChapterSettingFunc;
            if (ChapterPreview.instance.timeset)
            {
                ChapterSettingFunc();
            }
        }

        private void OnDestroy()
        {
            // OnTimeLoaded is static and outlives this object, so unsubscribing stops calls into a
            // destroyed counter.
            CooldownChecker.OnTimeLoaded -= ChapterSettingFunc;
        }

        private void ChapterSettingFunc()
        {
            time = GameObject.Find("Canvas").GetComponent<CooldownChecker>().serverTime;
            Refresh();
            SetCoolDown();
        }

        public void Refresh()
        {
            // Chapters in the End state are skipped, which leaves timeTillUnlock at its previous
            // value (zero by default).
            if (transform.parent.gameObject.GetComponent<ScrolItemChapter>().data.state != GlobalEnum.ChapterStatus.End)
            {
                //ovo bi trebalo da bude br chaptera
                gameObject.name = transform.parent.gameObject.GetComponent<ScrolItemChapter>().data.name;
                // Remaining time is the stored unlock date minus serverTime; for example, an
                // unlock 2 days 2 hours after serverTime gives 2.02:00:00.
                timeTillUnlock = System.DateTime.Parse(PlayerPrefs.GetString("Chapter_" + gameObject.name)).Subtract(time);
                Debug.Log("Chapter treba da se otkljuca: " + PlayerPrefs.GetString("Chapter_" + gameObject.name));
                Debug.Log("TimeLeft " + timeTillUnlock);
            }
        }

        public void SetCoolDown()
        {
            System.DateTime endTime;
            if (gameObject.name != "Locker")
            {
                // ime gameobjekta oddgovara chapteru, waituje se za serverTime sa google
                endTime = System.DateTime.Parse(PlayerPrefs.GetString("Chapter_" + gameObject.name));
            }
            else
            {
                // With the local time as the end time, TimeCheckControl starts a countdown only if
                // the local clock is ahead of serverTime.
                endTime = System.DateTime.Now;
            }

            StartCoroutine(TimeCheckControl(endTime));
        }

        public IEnumerator TimeCheckControl(System.DateTime dt)
        {
            //resavanje slucaja kad do datuma dodje dok je igrica ugasena,detektuje se ukupan pregled chaptera i resetuje se servertime		
            while (time.Year < 2000)
            {
                // Polls once per frame until serverTime is filled in; an unset DateTime has year
                // 1, so any year below 2000 counts as not loaded.
                time = GameObject.Find("Canvas").GetComponent<CooldownChecker>().serverTime;
                yield return null;
            }
            Refresh();

            yield return new WaitForSeconds(.5f); //sacekaj da se ucita svakako tako da se u counteru slede svi obradjeni podaci
            Debug.Log("Serversko vreme: " + time);
            // In the EndMenu scene, the preview is set to the chapter awaiting unlock before any
            // countdown begins.
            if (SceneManager.GetActiveScene().name == "EndMenu")
            {
                ChapterPreview.instance.SetStoryChapter(ChapterPreview.instance.chapterToUnlock.GetComponent<ScrolItemChapter>().data, ChapterPreview.instance.chapterToUnlock.GetComponent<ScrolItemChapter>());
            }
            // Counts down only while the end time is still after serverTime; otherwise the chapter
            // is already open and the coroutine ends.
            if (dt > time)
            {
                StartCoroutine(CoolDown());
            }
            else
            {
                Debug.Log("Otkljucan chapter: " + this.gameObject.name);
            }
        }

        public System.TimeSpan GetTimeTillUnlock()
        {
            return this.timeTillUnlock;
        }

        public IEnumerator CoolDown()
        {

            while (true)
            {
                if(SceneManager.GetActiveScene().name=="EndMenu"){
                    // The locker label is copied before this pass updates counter, so it shows the
                    // text from the previous pass.
                    ChapterPreview.instance.locker.transform.GetChild(2).GetChild(0).GetComponent<TextMeshProUGUI>().text = counter.text;
                }
                timeTillUnlock = timeTillUnlock.Subtract(tick);
                if (timeTillUnlock > System.TimeSpan.Zero)
                {
                    // The largest nonzero unit is shown: 1.05:00:00 shows the day count, 05:30:00
                    // shows "5h", and 00:04:07 shows "04:07".
                    if (timeTillUnlock.Days > 0)
                    {
                        counter.text = timeTillUnlock.Days + " "+LanguageManager.days;
                    }
                    else
                    {
                        if (timeTillUnlock.Hours > 0)
                        {
                            counter.text = timeTillUnlock.Hours + "h";
                        }
                        else
                        {

                            counter.text = timeTillUnlock.Minutes.ToString("00") + ":" + timeTillUnlock.Seconds.ToString("00");
                        }
                    }
                }
                else
                {
                    // The loop never exits, so once the time reaches zero this branch runs again
                    // every second.
                    if (ChapterPreview.instance.timeset)
                    {
                        if(SceneManager.GetActiveScene().name=="EndMenu" || ChapterPreview.instance.chapterToUnlock==gameObject){
                            ChapterPreview.instance.locker.SetActive(false);
                        }
                        if (this.gameObject.name != "2")//ostavlja prvi chapter zakljucan
                        {
                            // The object name must parse as an int; chapter "3" maps to
                            // listChapter[2].
                            GlobalVariables.storyBook.SetChapterUnlock(GlobalVariables.storyBook.listChapter[int.Parse(this.gameObject.name) - 1]);

                        }
                    }
                }
                yield return new WaitForSeconds(1);
            }

        }


    }
}
