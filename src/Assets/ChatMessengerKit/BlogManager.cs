/*
 * Builds the blog list screen and keeps it in step with a saved per-blog state file. Each blog
 * becomes a clone of a template list item. On start the state file is created if missing, the
 * blogs are read, and each blog without a state entry gets one. The blog list is then updated, the
 * state is read back, and a clicked item is handed to the preview. The state loop runs after
 * Parser.ReadXMLBlog and treats a position in `blogs` as that blog's index in the state file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Blog
{
    public class BlogManager : MonoBehaviour
    {
        public static BlogManager instance;
        public List<BlogListItem> blogs = new List<BlogListItem>();
        public BlogListItem blogItem;
        public BlogPreview blogPreview;
        public GameObject newPostPopUp;

        void Awake()
        {
            // Set in Awake so the static reference exists before any Start, including this class's
            // own, reaches BlogManager.instance.
            instance = this;
        }

        void Start()
        {
            string statePath = Application.persistentDataPath + "/BlogState.xml";
            if (!File.Exists(statePath))
            {
                Parser.GenerateState();
            }
            Parser.ReadXMLBlog();

            // novi blog koji jos nema stanje; popup za onaj iz SetTitle
            int states = XElement.Load(statePath).Elements("blog").Count();
            // Only blogs at positions from the saved state count to the end get a new entry: with
            // 3 saved states and 5 blogs, indices 3 and 4 are added. The popup opens only when the
            // blog picked by SetTitle falls in that new range.
            for (int i = states; i < blogs.Count; i++)
            {
                Parser.AddNewState(blogs[i]);
                if (i == GlobalVariables.newBlogId)
                    newPostPopUp.SetActive(true);
            }

            Parser.UpdateBlog();
            // Records the chapter the player is on as the last one for which the blog was shown.
            PlayerPrefs.SetInt("LastBlogEntry", PlayerPrefs.GetInt("currentChapter"));
            PlayerPrefs.Save();
            Parser.ReadState();
        }

        public void AddBlog(BlogData blog, string id)
        {
            // Clones the template under the template's own parent; the template itself is left as
            // it is.
            BlogListItem item = Instantiate(blogItem, blogItem.transform.parent);
            // int.Parse throws FormatException when id is not a plain integer.
            item.num = int.Parse(id);
            item.title.text = blog.title;
            item.content.text = blog.content;
            item.wholeText = blog.content;
            item.dateCreated = blog.dateCreated;
            item.blogPreview.sprite = Resources.Load<Sprite>(blog.imageLoc);
            // Copies the comments into a new list, so adding or removing comments on the item
            // leaves blog.comments unchanged. The Comment objects themselves are shared.
            item.comms = new List<Comment>(blog.comments);
            item.gameObject.SetActive(true);
            blogs.Add(item);
        }

        public void BlogClicked(BlogListItem item)
        {
            blogPreview.opened = item;
            blogPreview.gameObject.SetActive(true);
        }
    }
}
