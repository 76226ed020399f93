/*
 * Entry point reached through the static Instance. On the first Awake of an app session it loads
 * the story book once. It also serves as a button target for saving progress and opening the
 * trailer link.
 */
using UnityEngine;

namespace Blog
{
    public class Aplikacija : MonoBehaviour
    {
        public static Aplikacija Instance;

        public string rateUrlGooglePlay = "https://play.google.com/store/apps/details?id=com.blog.love.story";

        void Awake()
        {
            Instance = this;
            //storyBook se cita samo jednom, na pocetku igre
            if (!GlobalVariables.isAppStarted)
            {
                GlobalVariables.isAppStarted = true;
                GlobalVariables.SetStoryBook();
            }
        }

        public void SaveProgress()
        {
            GlobalVariables.SaveCurrentProgress();
        }

        public void WatchTrailer()
        {
            Application.OpenURL(ZenvirixCMS.Instance.trailerNewChapterLink);
        }
    }
}
