/*
 * Loads privacy policy text from an XML TextAsset in Resources and fills the panel's body, link
 * and email fields. Start hides the panel through its CanvasGroup and starts the load coroutine.
 * EnablePanel and DisablePanel switch visibility without deactivating the object. The link and
 * email read during loading are kept in fields and later opened by GoToSitePrivacyPolicy and
 * GoToEmail, so those open empty targets until loading ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using TMPro;
using UnityEngine;

public class PrivacyPolicyLoader : MonoBehaviour
{
    public static PrivacyPolicyLoader instance;

    [SerializeField]
    public CanvasGroup privacyPanel;

    [SerializeField]
    public TextMeshProUGUI privacyPolicyTitleText;

    [SerializeField]
    public TextMeshProUGUI privacyPolicyText;

    [SerializeField]
    public TextMeshProUGUI privacyPolicyLink;

    [SerializeField]
    public TextMeshProUGUI privacyPolicyEmail;

    [SerializeField]
    public GameObject contentHolder;

    private string textPrivacyPolicy = string.Empty, linkPrivacyPolicy = string.Empty, emailPrivacyPolicy = string.Empty;

    private void Awake()
    {
        if (instance != null) Destroy(gameObject);
        instance = this;
    }
    void Start()
    {
        DisablePanel();

        privacyPolicyTitleText.text = "Privacy Policy";

        StartCoroutine(LoadPrivacy());

    }

    /// <summary>
    /// Waits one frame at a time until the async load finishes, then reads the string elements that
    /// are direct children of the root.
    /// </summary>
    IEnumerator LoadPrivacy()
    {
        ResourceRequest rr = Resources.LoadAsync<TextAsset>("privacy_policy");
        while (!rr.isDone)
        {
            yield return null;
        }

        TextAsset asset = rr.asset as TextAsset;
        
        XElement root = XElement.Parse(asset.ToString());

        var resources = root.Element("resources");
        // Every string element must carry a name attribute, or reading its Value throws.
        IEnumerable<XElement> strings = root.Elements("string");
        foreach (XElement el in strings)
        {
            
            if (el.Attribute("name").Value == "privacy_policy_link_text")
            {
                // Takes the text of the child a element, not its href.
                linkPrivacyPolicy = el.Element("a").Value;
            }

            if (el.Attribute("name").Value == "name_of_account")
            {
                // The account name and the body text are appended in document order, so if
                // name_of_account comes first, the body follows it directly with no separator.
                textPrivacyPolicy += el.Value;
            }

            if (el.Attribute("name").Value == "privacy_policy_body_text")
            {
                textPrivacyPolicy += el.Value;
            }

            if (el.Attribute("name").Value == "email")
            {
                emailPrivacyPolicy += el.Value;
            }
        }

        privacyPolicyLink.text = linkPrivacyPolicy;
        privacyPolicyText.text = textPrivacyPolicy;
        privacyPolicyEmail.text = emailPrivacyPolicy;

        // Toggles the content off and on twice across three frames, leaving it active at the end.
        contentHolder.SetActive(false);
        yield return null;
        contentHolder.SetActive(true);
        yield return null;
        contentHolder.SetActive(false);
        yield return null;
        contentHolder.SetActive(true);
    }

    public void DisablePanel()
    {
        privacyPanel.alpha = 0;
        privacyPanel.blocksRaycasts = false;
        privacyPanel.interactable = false;
    }

    public void EnablePanel()
    {
        privacyPanel.alpha = 1;
        privacyPanel.blocksRaycasts = true;
        privacyPanel.interactable = true;
    }

    public void GoToSitePrivacyPolicy()
    {
        Application.OpenURL(linkPrivacyPolicy);
    }

    public void GoToEmail()
    {
        Application.OpenURL("mailto:" + emailPrivacyPolicy);
    }

}
