/*
 * Fills three TextMeshPro labels from static LanguageManager strings once, at Start. Both post
 * labels get the same string.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using TMPro;

public class BlogLanguageController : LanguageBase
{
    public TextMeshProUGUI topComments;
    public TextMeshProUGUI post;
    public TextMeshProUGUI post2;

    // Start is called before the first frame update
    void Start()
    {
        SetList();
    }
    protected override void SetList()
    {
        // Puts a fixed line of underscores after the heading text.
        topComments.text = LanguageManager.topComments + "    ______________________";
        post.text = LanguageManager.post;
        post2.text = LanguageManager.post;
    }

    /// <summary>
    /// Left empty, so the labels keep their Start text after a language change.
    /// </summary>
    public override void OnLanguageChange()
    {
    }
}
