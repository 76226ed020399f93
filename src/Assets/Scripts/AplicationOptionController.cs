/*
 * Runs an options menu that toggles sound and vibration, picks the language, opens the rating
 * page, and stores or shows the player's name. Start matches each button's sprite to the current
 * SoundManager flags and applies the saved language. Each toggle changes the SoundManager flag and
 * swaps the sprite in the same step, so the icon and the state stay in step. Choosing a language
 * takes two steps: SetLanguage only marks a pending button, and RealSetLanguage applies it.
 */
using Blog;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AplicationOptionController : MonoBehaviour
{

    public Image soundButton;
    public Image vibrateButton;
    public Image curentlanguageImage;
    public Transform btnLanguageHolder;
    public Sprite sprtSoundOn;
    public Sprite sprtSoundOff;
    public Sprite sprtVibrateOn;
    public Sprite sprtVibrateOff;
    /// <summary>
    /// currentLanguage is the applied language button and newLanguage the pending one; each
    /// button's name is the key handed to LanguageManager.
    /// </summary>
    GameObject currentLanguage;
    GameObject newLanguage;

    void Awake()
    {

    }


    void Start()
    {
        SetStartSound();
        SetStartVibrate();
        SetStartLanguage();
    }

    public void SetLanguage(GameObject button)
    {
        // Only the previously pending button's first child is turned off, so at most one button
        // shows it active; newLanguage is null on the first call.
        if (newLanguage != null)
        {
            newLanguage.transform.GetChild(0).gameObject.SetActive(false);
        }
        newLanguage = button;
        newLanguage.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void RealSetLanguage()
    {
        // Requires newLanguage to be non-null, which means SetLanguage or SetStartLanguage must
        // have run first.
        Debug.Log("Jezik za namestanje: " + newLanguage.name);
        curentlanguageImage.sprite = newLanguage.GetComponent<Image>().sprite;
        LanguageManager.Instance.SetChangeLanguageSceneMenu(newLanguage.name);
        currentLanguage = newLanguage;
        // The story book's items are cleared whenever a language is applied, including the one
        // applied from Start.
        GlobalVariables.storyBook.ClearAllStoryItems();
    }
    private void SetStartLanguage()
    {
        // The saved language key must equal the name of a child under btnLanguageHolder, otherwise
        // Find returns null.
        GameObject lang = btnLanguageHolder.Find(GeneralGlobalVariables.strMyLanguage).gameObject;
        currentLanguage = lang;
        // Making the saved language the pending one lets RealSetLanguage apply it through the same
        // path the menu uses.
        newLanguage = currentLanguage;
        RealSetLanguage();
    }

    public void SetStartSound()
    {
        // Unlike SetSound, this applies the stored flag as it is instead of flipping it.
        if (!SoundManager.soundOn)
        {
            SetSoundOff();
        }
        else
        {
            SetSoundOn();
        }

    }

    public void SetSound()
    {
        if (SoundManager.soundOn)
        {
            SetSoundOff();
        }
        else
        {
            SetSoundOn();
        }
    }

    private void SetSoundOn()
    {
        SoundManager.SoundOn();
        soundButton.sprite = sprtSoundOn;
    }

    private void SetSoundOff()
    {
        SoundManager.SoundOff();
        soundButton.sprite = sprtSoundOff;
    }

    public void SetStartVibrate()
    {
        if (!SoundManager.vibrateOn)
        {
            SetVibrateOff();
        }
        else
        {
            SetVibrateOn();
        }

    }
    public void SetVibrate()
    {
        if (SoundManager.vibrateOn)
        {
            SetVibrateOff();
        }
        else
        {
            SetVibrateOn();
        }
    }

    private void SetVibrateOn()
    {
        SoundManager.VibrateOn();
        vibrateButton.sprite = sprtVibrateOn;
    }
    private void SetVibrateOff()
    {
       
        SoundManager.VibrateOff();
        vibrateButton.sprite = sprtVibrateOff;

    }

    public void RateApp()
    {
        Application.OpenURL(Aplikacija.Instance.rateUrlGooglePlay);
    }

    public void SetName(TextMeshProUGUI txtName)
    {
        GlobalVariables.SetMyName(txtName.text);

    }

    public void ShowName(TextMeshProUGUI txtName)
    {
        string myname = GlobalVariables.strMyName;

        // For these two language codes the name passes through ArabicFixer before display, and the
        // stored strMyName stays unchanged.
        if (LanguageManager.chosenLanguage == "_ar" || LanguageManager.chosenLanguage == "_ir")
            myname = ArabicSupport.ArabicFixer.Fix(myname, false, false);


        txtName.text = myname;
    }
}
