/*
 * Holds the title and body text fields for showing a blog.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NewBlogDisplay : MonoBehaviour
{
    public TextMeshProUGUI title;
    public TextMeshProUGUI content;
}
