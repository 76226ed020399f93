/*
 * Localizes the character editor's five labels. SetList calls the base Inicijalizacija and then
 * registers each label in listTextStructura. OnLanguageChange calls the base SetFont and then
 * copies LanguageManager's static strings into the labels.
 */
using TMPro;

public class Language_EditorCharacter : LanguageBase
{
	public TextMeshProUGUI hairStyle;

	public TextMeshProUGUI hairColor;

	public TextMeshProUGUI hairAccessories;

	public TextMeshProUGUI eyeColor;

	public TextMeshProUGUI outfits;

	protected override void SetList()
	{
		Inicijalizacija();
		listTextStructura.Add(new TextSturuktua(hairStyle));
		listTextStructura.Add(new TextSturuktua(hairColor));
		listTextStructura.Add(new TextSturuktua(hairAccessories));
		listTextStructura.Add(new TextSturuktua(eyeColor));
		listTextStructura.Add(new TextSturuktua(outfits));
	}

	public override void OnLanguageChange()
	{
		SetFont();
		// Each label's text is replaced with the LanguageManager field of matching name as it
		// stands at this call.
		hairStyle.text = LanguageManager.hairStyles;
		hairColor.text = LanguageManager.hairColours;
		hairAccessories.text = LanguageManager.hairAccessories;
		eyeColor.text = LanguageManager.eyeColours;
		outfits.text = LanguageManager.outfits;
	}
}
