/*
 * Holds the author and body text fields for one displayed comment.
 */
using TMPro;
using UnityEngine;

public class CommentControl : MonoBehaviour
{
    public TextMeshProUGUI author;
    public TextMeshProUGUI content;
}
