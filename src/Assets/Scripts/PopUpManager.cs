/*
 * Drives one reusable popup panel that shows different messages. Each Show method first hides
 * every optional button and the loyalty title through DisableAll, then turns on only the controls
 * for its case. It plays the open animation through the MenuManager on the object named Canvas and
 * fills the message from LanguageManager. ShowBugFixed appears only once per device, guarded by a
 * PlayerPrefs flag.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour
{
    [SerializeField]
    public TextMeshProUGUI textMessage;

    [SerializeField]
    public Button btnUpdate;
    [SerializeField]
    public Button btnUpdateClose;
    [SerializeField]
    public Button btnPrevious;
    [SerializeField]
    public Button btnClosePrevious;
    [SerializeField]
    public Button btnConfirm;
    [SerializeField]
    public Button btnClose;
    [SerializeField]
    public Button btnCoinsClaim;
    [SerializeField]
    public GameObject loyaltyTitle;
    [SerializeField]
    public Button btnPlay;

    /// <summary>
    /// Looks up the Canvas object by name on each call, so an object named Canvas with a
    /// MenuManager must exist; this popup's own Animator is passed in.
    /// </summary>
    public void ShowPopUpMenu()
    {
        GameObject.Find("Canvas").GetComponent<MenuManager>().PlayOpenAnimation(gameObject.GetComponent<Animator>());

    }

    public void ShowUpdate()
    {
        DisableAll();
        btnUpdate.gameObject.SetActive(true);
        btnUpdateClose.gameObject.SetActive(true);
        ShowPopUpMenu();
        textMessage.text = LanguageManager.updatePopUp;
    }

    public void ShowFinishPrevious()
    {
        DisableAll();
        btnPrevious.gameObject.SetActive(true);
        btnClosePrevious.gameObject.SetActive(true);
        ShowPopUpMenu();
        textMessage.text = LanguageManager.completPrevious;
    }

    public void ShowCoinAward()
    {
        DisableAll();
        btnCoinsClaim.gameObject.SetActive(true);
        ShowPopUpMenu();
        textMessage.text = LanguageManager.rewardText;
        loyaltyTitle.GetComponent<TextMeshProUGUI>().text = LanguageManager.loyalty;
        loyaltyTitle.gameObject.SetActive(true);
    }

    public void ShowPurchaseSuccessful()
    {
        DisableAll();
        btnConfirm.gameObject.SetActive(true);
        btnClose.gameObject.SetActive(true);
        ShowPopUpMenu();
        textMessage.text = LanguageManager.successfulPurchase;
    }

    public void ShowBugFixed()
    {
        // Once BugFixedNew is saved, this method does nothing, so later calls never reopen the
        // message, even after a restart.
        if (!PlayerPrefs.HasKey("BugFixedNew"))
        {
            DisableAll();
            btnConfirm.gameObject.SetActive(true);
            btnClose.gameObject.SetActive(true);
            ShowPopUpMenu();
            textMessage.text = LanguageManager.bugFixed;
            PlayerPrefs.SetInt("BugFixedNew", 1);
            PlayerPrefs.Save();

        }
    }

    /// <summary>
    /// Runs the listeners on btnPlay's click event as if it had been pressed.
    /// </summary>
    public void ConfirmFinishPrevios()
    {
        btnPlay.onClick.Invoke();
    }
    /// <summary>
    /// Resets every optional control to hidden; the Show methods call it first so controls from an
    /// earlier popup do not stay visible.
    /// </summary>
    public void DisableAll()
    {
        btnUpdate.gameObject.SetActive(false);
        btnUpdateClose.gameObject.SetActive(false);
        btnPrevious.gameObject.SetActive(false);
        btnClosePrevious.gameObject.SetActive(false);
        btnConfirm.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);
        btnCoinsClaim.gameObject.SetActive(false);
        loyaltyTitle.gameObject.SetActive(false);
    }
}
