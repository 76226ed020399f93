/*
 * Fills the localized labels of the internet, ads and exit panels each time the panel is enabled,
 * and skips any label not assigned. It also forwards the remove-ads purchase to InAppPurchaser. On
 * exit it saves progress in scenes whose name contains "scene_", then quits after a short delay.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using Blog;

///<summary>
///Obradjuje tekstove za panele, kupi uklanjanje reklama, izlazi iz aplikacije
///</summary>
public class InternetPanels : MonoBehaviour {

    public UnityEngine.UI.Text adPersonalizationQuestion;
    public UnityEngine.UI.Text yesContinue;
    public UnityEngine.UI.Text removeAds;
    public UnityEngine.UI.Text noExitApp;
    public UnityEngine.UI.Text noInternet;
    public UnityEngine.UI.Text exitApp;

    void OnEnable()
    {
        if (adPersonalizationQuestion != null)
        {
            adPersonalizationQuestion.text = LanguageManager.adsQuestion;
        }
        if (yesContinue != null)
        {
            yesContinue.text = LanguageManager.yesContinue;
        }
        if (removeAds != null)
        {
            // Joins the localized text with the current price from the purchaser, so
            // InAppPurchaser.Instance must exist whenever this label is assigned.
            removeAds.text = LanguageManager.removeAds + InAppPurchaser.Instance.GetRemoveAdsPrice();
        }
        if (noExitApp != null)
        {
            noExitApp.text = LanguageManager.noExit;
        }
        if (noInternet != null)
        {
            noInternet.text = LanguageManager.noInternet;
        }
        if (exitApp != null)
        {
            exitApp.text = LanguageManager.exit;
        }

    }

    public void BuyInApp()
    {
        InAppPurchaser.Instance.BuyRemoveAds();
    }

    public void ExitApp()
    {
        if (SceneManager.GetActiveScene().name.Contains("scene_"))
        {
            // Progress is saved only in scenes whose name contains "scene_". Other scenes quit
            // without saving.
            Aplikacija.Instance.SaveProgress();
        }
        // Invoke finds Quit by its name, so renaming Quit would silently stop the exit.
        Invoke("Quit", 0.5f);
    }



    private void Quit()
    {
        Application.Quit();
    }
}
