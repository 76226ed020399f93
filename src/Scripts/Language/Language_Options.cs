/*
 * Localizes the options screen in two groups. SetList registers only the seven settings labels, so
 * the six FAQ labels under the header stay out of listTextStructura. OnLanguageChange fills the
 * settings labels, and FAQOpened fills the FAQ labels separately. Both call SetFont before
 * assigning text.
 */
using TMPro;
using UnityEngine;

public class Language_Options : LanguageBase
{
	public TextMeshProUGUI languages;

	public TextMeshProUGUI rate;

	public TextMeshProUGUI setName;

	public TextMeshProUGUI sound;

	public TextMeshProUGUI vibration;

	public TextMeshProUGUI settings;

	public TextMeshProUGUI report;

	[Header("FAQ Panel:")]
	public TextMeshProUGUI changeLanguage;

	public TextMeshProUGUI autoUpdate;

	public TextMeshProUGUI clearCache;

	public TextMeshProUGUI manualUpdate;

	public TextMeshProUGUI updateFix;

	public TextMeshProUGUI newChapter;

    protected override void SetList()
	{
        Inicijalizacija();
        listTextStructura.Add(new TextSturuktua(languages));
        listTextStructura.Add(new TextSturuktua(rate));
        listTextStructura.Add(new TextSturuktua(setName));
        listTextStructura.Add(new TextSturuktua(sound));
        listTextStructura.Add(new TextSturuktua(vibration));
        listTextStructura.Add(new TextSturuktua(settings));
        listTextStructura.Add(new TextSturuktua(report));
	}

	public override void OnLanguageChange()
	{
        SetFont();
        languages.text = LanguageManager.languages;
        rate.text = LanguageManager.rate;
        setName.text = LanguageManager.setName;
        settings.text = LanguageManager.settings;
        report.text = LanguageManager.reportProblem;
        // The text is chosen from the flag read at this moment. With soundOn false, the label gets
        // LanguageManager.soundOff. It changes only when this method runs again.
        if (SoundManager.soundOn)
        {
            sound.text = LanguageManager.soundOn;
        }
        else
        {
            sound.text = LanguageManager.soundOff;
        }
        if (SoundManager.vibrateOn)
        {
            vibration.text = LanguageManager.vibrateOn;
        }
        else
        {
            vibration.text = LanguageManager.vibrateOff;
        }
	}
	/// <summary>
	/// Must be called for the FAQ texts to be set, since OnLanguageChange never assigns them.
	/// </summary>
	public void FAQOpened()
    {
        SetFont();
        changeLanguage.text = LanguageManager.changeLang;
        autoUpdate.text = LanguageManager.autoUpdate;
        clearCache.text = LanguageManager.clearCache;
        manualUpdate.text = LanguageManager.manualUpdate;
        updateFix.text = LanguageManager.missingUpdate;
        newChapter.text = LanguageManager.newChapter;
	}
}
