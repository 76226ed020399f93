/*
 * Represents one row in the blog list, holding its text fields, counters and collected comments,
 * which other code fills in. On start it shows the notification badge when there are
 * notifications, and a click passes the row itself to the shared blog manager.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Blog
{
    public class BlogListItem : MonoBehaviour
    {
        public int num;
        public TextMeshProUGUI title;
        public TextMeshProUGUI content;
        public TextMeshProUGUI notifCount;
        public TextMeshProUGUI likeCount;
        public TextMeshProUGUI commCount;
        public int notif;
        public int comments;
        public Image blogPreview;
        public string dateCreated;
        public GameObject notifHolder;
        public string wholeText;
        public List<Comment> comms = new List<Comment>();

        private void Start()
        {
            // When the count is zero or negative, the badge is left as the scene set it.
            if (notif > 0)
            {
                notifHolder.SetActive(true);
                notifCount.text = notif.ToString();
            }
        }

        public void OpenThis()
        {
            BlogManager.instance.BlogClicked(this);
        }

        public void AddComm(Comment com)
        {
            comms.Add(com);
        }
    }
}
