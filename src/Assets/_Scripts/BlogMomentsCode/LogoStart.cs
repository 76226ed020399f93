/*
 * Shows the logo at startup only once a language has been saved in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoStart : MonoBehaviour
{
	public GameObject logo;

	private void Awake()
	{
		if (PlayerPrefs.HasKey("choosenLanguage"))
			logo.SetActive(true);
	}
}
