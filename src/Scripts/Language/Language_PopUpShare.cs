/*
 * Registers the share button label, but a language change only calls SetFont and leaves its text
 * untouched.
 */
using TMPro;

public class Language_PopUpShare : LanguageBase
{
	public TextMeshProUGUI btnShare;

	protected override void SetList()
	{
		Inicijalizacija();
		listTextStructura.Add(new TextSturuktua(btnShare));
	}

	public override void OnLanguageChange()
	{
		SetFont();
	}
}
