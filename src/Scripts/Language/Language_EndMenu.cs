/*
 * Localizes the end menu's three labels. SetList registers them after Inicijalizacija, and
 * OnLanguageChange refreshes the font and then the text.
 */
using TMPro;
using UnityEngine;

public class Language_EndMenu : LanguageBase
{
	public TextMeshProUGUI end;

	public TextMeshProUGUI moreGames;

	public TextMeshProUGUI watchVideo;

	protected override void SetList()
	{
		Inicijalizacija();
		// Writes "Awake" to the Unity console each time SetList runs.
		Debug.Log("Awake");
		listTextStructura.Add(new TextSturuktua(end));
		listTextStructura.Add(new TextSturuktua(moreGames));
		listTextStructura.Add(new TextSturuktua(watchVideo));
	}

	public override void OnLanguageChange()
	{
		SetFont();
		end.text = LanguageManager.end;
		moreGames.text = LanguageManager.moreGames;
		watchVideo.text = LanguageManager.watchVideo;
	}
}
