/*
 * Shows the countdown for the chapter selected in the preview panel and removes its lock when the
 * time runs out. OnChapterChange copies the remaining span from a CoolDownCounter. SetCoolDown
 * then either restarts the per-second CoolDown coroutine or hides the timer and calls
 * ChapterPreview.RemoveLock, skipping the chapter named "2".
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace Blog
{
    public class CooldownCheckerPreview : MonoBehaviour
    {

        public TextMeshProUGUI timer;
        private System.TimeSpan timeTillUnlock;
        private System.TimeSpan tick = new System.TimeSpan(0, 0, 1);

        public void OnChapterChange(CoolDownCounter cdc)
        {
            // Takes a one-time copy of the counter's span; from here it counts down on its own.
            timeTillUnlock = cdc.GetTimeTillUnlock();
            if (ChapterPreview.instance.timeset)
            {
                SetCoolDown();
            }
        }

        public void SetCoolDown()
        {
            //ako je timer ostao da se odbrojava u storymenuu otvori locker i brise ga
            System.DateTime unlockDate = System.DateTime.Now.Add(timeTillUnlock);
            // Adding the span to Now and comparing the result with Now amounts to checking that
            // the span is positive.
            if (unlockDate > System.DateTime.Now)
            {
                timer.transform.parent.gameObject.SetActive(true);
                // Stops the previous chapter's countdown, so only one coroutine writes to timer.
                StopAllCoroutines();
                StartCoroutine(CoolDown());
            }
            else
            {
                timer.transform.parent.gameObject.SetActive(false);
                if (ChapterPreview.instance.chapterToUnlock != null && ChapterPreview.instance.chapterToUnlock.name != "2")
                {
                    ChapterPreview.instance.RemoveLock();
                }
            }
        }


        public IEnumerator CoolDown()
        {
            while (true)
            {
                timeTillUnlock = timeTillUnlock.Subtract(tick);
                if (timeTillUnlock > System.TimeSpan.Zero)
                {
                    if (timeTillUnlock.Days > 0)
                    {
                        // For example, 2.05:30:00 shows the day count and "5h", 05:07:00 shows "5h
                        // 07m", and 00:04:09 shows "04:09".
                        timer.text = timeTillUnlock.Days + " "+LanguageManager.days+" " + timeTillUnlock.Hours + "h";
                    }
                    else
                    {
                        if (timeTillUnlock.Hours > 0)
                        {
                            timer.text = timeTillUnlock.Hours + "h " + timeTillUnlock.Minutes.ToString("00") + "m";
                        }
                        else
                        {

                            timer.text = timeTillUnlock.Minutes.ToString("00") + ":" + timeTillUnlock.Seconds.ToString("00");
                        }
                    }


                }
                else
                {
                    // Once the span reaches zero this check repeats every second, because the loop
                    // never exits.
                    if (ChapterPreview.instance.timeset && ChapterPreview.instance.chapterToUnlock != null && (ChapterPreview.instance.chapterToUnlock).name != "2")
                    {
                        ChapterPreview.instance.RemoveLock();
                    }

                }
                yield return new WaitForSeconds(1);
            }
        }
    }//end class
}//end N
