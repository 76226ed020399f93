/*
 * Keeps one instance alive across scene loads. While it runs, it asks google.com every five
 * seconds for the HTTP Date header and keeps the result as the server time. It also reports
 * whether the device can reach a network and shows or hides the no-internet panel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace Blog
{
    public class InternetManager : MonoBehaviour
    {
        public static InternetManager instance;
        public GameObject noInternetPanel;
        public DateTime serverTime;

        void Awake()
        {
            // An instance created by a later scene load destroys itself, so only the first one
            // keeps running the time loop.
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
            StartCoroutine(GetTime());
        }

        public bool HasInternet()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public void EnableNoInternetPanel(bool enable)
        {
            noInternetPanel.SetActive(enable);
        }

        // vreme sa google servera, osvezava se na 5 sekundi
        IEnumerator GetTime()
        {
            while (true)
            {
                UnityWebRequest unityWebRequest = new UnityWebRequest("https://www.google.com/");
                yield return unityWebRequest.SendWebRequest();

                string response;
                // After a failed request or a missing Date header, serverTime keeps its last
                // value, which is the default DateTime until the first success.
                if (unityWebRequest.error == null && unityWebRequest.GetResponseHeaders().TryGetValue("date", out response))
                {
                    // With AssumeUniversal the header is read as UTC, and ParseExact returns that
                    // moment converted to local time.
                    serverTime = DateTime.ParseExact(response, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AssumeUniversal);
                }
                yield return new WaitForSeconds(5f);
            }
        }
    }
}
