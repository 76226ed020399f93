/*
 * Template pop-up hook with no labels; it only initializes the base and refreshes fonts.
 */
using TMPro;

public class Language_PopUpTemplate : LanguageBase
{
	protected override void SetList()
	{
		Inicijalizacija();
	}

	public override void OnLanguageChange()
	{
		SetFont();
	}
}
