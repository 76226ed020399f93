/*
 * On start, copies the preview sprite of the blog at the globally stored new-blog index.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Blog
{
    public class NewPostPopUp : MonoBehaviour
    {
        public Image blogPreview;
        void Start()
        {
            blogPreview.sprite = BlogManager.instance.blogs[GlobalVariables.newBlogId].blogPreview.sprite;
        }
    }
}
