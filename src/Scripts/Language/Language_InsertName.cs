/*
 * Registers the single name-entry label and fills it from LanguageManager.insertName after
 * SetFont.
 */
using TMPro;

public class Language_InsertName : LanguageBase
{
	public TextMeshProUGUI insertName;

	protected override void SetList()
	{
		Inicijalizacija();
		listTextStructura.Add(new TextSturuktua(insertName));
	}

	public override void OnLanguageChange()
	{
		SetFont();
		insertName.text = LanguageManager.insertName;
	}
}
