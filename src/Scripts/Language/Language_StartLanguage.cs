/*
 * Registers the language-choice label and, after SetFont, sets it from
 * LanguageManager.chooseLanguage on every language change.
 */
using TMPro;

public class Language_StartLanguage : LanguageBase
{
	public TextMeshProUGUI chooseLanguage;

	protected override void SetList()
	{
		Inicijalizacija();
		listTextStructura.Add(new TextSturuktua(chooseLanguage));
    }

	public override void OnLanguageChange()
	{
        SetFont();
        chooseLanguage.text = LanguageManager.chooseLanguage;
	}
}
