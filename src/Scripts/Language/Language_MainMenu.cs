/*
 * Registers the main menu's two labels and, on a language change, calls SetFont and then sets
 * their text from LanguageManager.
 */
using TMPro;

public class Language_MainMenu : LanguageBase
{
	public TextMeshProUGUI removeAds;

	public TextMeshProUGUI restore;

	protected override void SetList()
	{
		Inicijalizacija();
		listTextStructura.Add(new TextSturuktua(removeAds));
		listTextStructura.Add(new TextSturuktua(restore));
	}

	public override void OnLanguageChange()
	{
		SetFont();
		removeAds.text = LanguageManager.removeAds;
		restore.text = LanguageManager.restore;
	}
}
