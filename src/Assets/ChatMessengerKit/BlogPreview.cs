/*
 * Fills a blog detail view from the list item in opened each time the object is enabled. It
 * scrolls to the top, copies the item's title, like count, cover sprite and full text, then
 * rebuilds the comment rows. Comment is the serializable name-and-text pair that each spawned row
 * shows.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Blog
{
    public class BlogPreview : MonoBehaviour
    {
        public TextMeshProUGUI title;
        public Image blogCover;
        public TextMeshProUGUI content;
        public GameObject commPrefab;
        public GameObject commContent;
        public TextMeshProUGUI likes;
        public ScrollRect scrollView;
        public BlogListItem opened;
        private void OnEnable()
        {
            if (opened != null)
            {
                scrollView.verticalNormalizedPosition = 1;
                title.text = opened.title.text;
                likes.text = opened.likeCount.text;
                blogCover.sprite = opened.blogPreview.sprite;
                content.text = opened.wholeText;
                // Only children tagged Comment are destroyed, so other children of commContent
                // stay; Destroy runs at frame end, so the loop can finish.
                foreach (Transform child in commContent.transform)
                {
                    if (child.gameObject.tag == "Comment")
                    {
                        Destroy(child.gameObject);
                    }
                }
                // The count label must parse as an integer; at 0, no rows spawn even if comms has
                // entries.
                if(int.Parse(opened.commCount.text)>0)
                foreach (var comm in opened.comms)
                {
                    var go = Instantiate(commPrefab, commContent.transform);
                    CommentControl control = go.GetComponent<CommentControl>();
                    control.content.text = comm.commentContent;
                    control.author.text = comm.commenter;
                }
            }
        }
    }
}

[System.Serializable]
public class Comment
{
    public string commenter;
    public string commentContent;
}
