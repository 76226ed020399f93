/*
 * Keeps the game's interface strings in static fields that start as English defaults, and replaces
 * them from a per-language XML resource when the language changes or certain scenes load.
 * SetChangeLanguageSceneMenu stores the chosen language, reloads the strings through RefreshTexts
 * and then tells each listed menu to redraw itself. Scene-load callbacks rerun that path for build
 * index 1 and reload the saved language for build index 0. Because the strings are static, all
 * scripts read the same set, and it changes each time RefreshTexts reads a file. GetFont picks a
 * TextMesh Pro font that can show the current language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ArabicSupport;
using Blog;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanguageManager : MonoBehaviour
{
	public TMP_FontAsset regularFont;

	public TMP_FontAsset fallBackFont;

	public TMP_FontAsset koreanFont;

	public static Dictionary<string, string> dicDugmeJezik;

	public static Dictionary<string, string> dicJezikDugme;

	/// <summary>
	/// Menus that are told to redraw after a language change; each entry needs a LanguageBase
	/// component, or the loop in SetChangeLanguageSceneMenu throws a NullReferenceException.
	/// </summary>
	public GameObject[] arrAllMeniWithLanguage;

	/// <summary>
	/// Suffix appended to the resource path in RefreshTexts and tested against the font lists in
	/// GetFont; "_eng" loads the file ending "Language_eng".
	/// </summary>
	public static string chosenLanguage = "_eng";

	/// <summary>
	/// Suffixes checked by substring in GetFont, so any suffix that appears inside this text (for
	/// example "_ja" or "_ar") gets the fallback font.
	/// </summary>
	public static string badLanguages = "_ch_ja_ar_ir";

	public static string badLanguages2 = "_ko";

	/// <summary>
	/// Each string field below keeps its English default until RefreshTexts fills it from the XML
	/// file, and it keeps its last value when a load fails or stops early.
	/// </summary>
	public static string soundOn = "Sound ON";

	public static string soundOff = "Sound OFF";

	public static string vibrateOn = "Vibration ON";

	public static string vibrateOff = "Vibration OFF";

	public static string languages = "Languages";

	public static string rate = "Rate App";

	public static string setName = "Set name";

	public static string removeAds = "Remove Ads";

	public static string restore = "Restore";

	public static string chooseLanguage = "Choose story language:";

	public static string insertName = "Insert name:";

	public static string end = "THE END";

	public static string moreGames = "MORE GAMES";

	public static string watchVideo = "WATCH VIDEO";

	public static string chapter = "Chapter";

	public static string chooseChapter = "CHOOSE A CHAPTER";

	public static string contentText = "CHOOSE A CHAPTER";

	public static string toBeContinue = "To be continue...";

	public static string chapterUnlocked = "Chapter unlocked.";

	public static string updatePopUp = "New chapter available";

	public static string unlockAllChp = "Unlock all chapters";

	public static string completPrevious = "Complete all previous chapters!";

	public static string settings = "Settings";

	public static string hairStyles = "Hairstyles";

	public static string hairColours = "Hair colours";

	public static string hairAccessories = "Hair accessories";

	public static string eyeColours = "Eye colours";

	public static string outfits = "Outfits";

	public static string bugFixed = "Bug fixed";

	public static string reportProblem = "Report a problem";

	public static string trailer = "TRAILER";

	public static string play = "PLAY";

	public static string changeLang = "How to Change Language";

	public static string autoUpdate = "How to Auto Update Games";

	public static string clearCache = "How to clear cache memory to download update";

	public static string manualUpdate = "How to manually update apps";

	public static string missingUpdate = "How to fix the missing update button";

	public static string newChapter = "How to see new chapter release date";

	public static string topComments = "Top Comments";

	public static string post = "Post";

	public static string classic = "Classic";

	public static string ombre = "Ombre";

	public static string adsQuestion = "Do you want to turn on Ad Personalization?";

	public static string yesContinue = "Yes, continue playing";

	public static string noExit = "No, exit the app";

	public static string noInternet = "No Internet connection!\nPlease turn on your data or WiFi.";

	public static string exit = "Exit the app";

	public static string shop = "SHOP";

	public static string bestBuy = "BEST BUY";

	public static string inApp1Title = "REMOVE IN-GAME ADS";

	public static string inApp1Desc = "Remove Ads While Reading \n +125 coins";

	public static string inApp2Title = "VIP BLOGGER KIT";

	public static string inApp2Desc = "Remove All Ads \n Unlock All Clothes \n Accessories \n And Hairstyles \n +325 coins";

	public static string inApp3Title = "FASHION DIVA";

	public static string inApp3Desc = "Unlock All Items \n +125 coins";

	public static string unlockItem = "UNLOCK ITEM";

	public static string fastPass = "Read chapter instantly by purchasing a fast pass";

	public static string buy = "BUY";

	public static string freeIn = "Free in";

	public static string rewardText = "Thanks for updating the game! Here's your reward!";

	public static string loyalty = "Loyalty Award";

	public static string days = "day(s)";

	public static string serverError = "Unable to connect to server, please check your system time.";

	public static string dailyTaskHeader = "TODAY'S TASK";

	public static string dailyTaskReset = "resets in";

	public static string dailyTaskTip = "COMPLETE DAILY TASKS TO EARN FREE COINS";

	public static string successfulPurchase = "Purchase successful! \n Thank you for your support!";

	public static string noVideoAvailable = "No Video Available!";

	public static bool hasWhiteSpaces = true;

	public static DataPopUpText[] listPopUpText;

	public static bool languageActive;

	private Vector3 scaleSave;

	private static LanguageManager instance;

	/// <summary>
	/// The instance is found lazily with FindObjectOfType on first access and then cached; this
	/// returns null if no LanguageManager is active in the scene.
	/// </summary>
	public static LanguageManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = UnityEngine.Object.FindObjectOfType(typeof(LanguageManager)) as LanguageManager;
			}
			return instance;
		}
	}

	private void Awake()
	{
		// Replaced each time a LanguageManager awakes, because the array is static and is shared
		// by every instance.
		listPopUpText = new DataPopUpText[3]
		{
			new DataPopUpText("Reset design", "Da li zelite da uklonite dizajn sa nokta?", "Yes", "No"),
			new DataPopUpText("ResetAll design", "Da li zelite da uklonite dizajn sa cele sake?", "Yes", "No"),
			new DataPopUpText("Delete save", "Da li zelite da obrisete save?", "Yes", "No")
		};
	}

	private void Start()
	{
		// Scene 0 is skipped here; for that scene OnSceneLoaded reloads the saved language
		// instead.
		if (SceneManager.GetActiveScene().buildIndex != 0)
		{
			// The shop is set up before the language is applied, so the menus that redraw at the
			// end of SetChangeLanguageSceneMenu see it already in place.
			GeneralGlobalVariables.SetStoryShop();
			SetChangeLanguageSceneMenu(GeneralGlobalVariables.strMyLanguage);
		}
	}

	private void OnEnable()
	{
		// Paired with the removal in OnDisable so that a disabled or destroyed manager is not
		// called on later scene loads.
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if (scene.buildIndex == 1)
		{
			// Reruns the same setup as Start, because the scene-loaded callback can fire for a
			// scene that this object was already alive for.
			Start();
		}
		if (scene.buildIndex == 0)
		{
			// The saved language is read back from PlayerPrefs; if the key is missing, GetString
			// returns its default, and RefreshTexts simply returns when no resource matches that
			// path.
			chosenLanguage = PlayerPrefs.GetString("choosenLanguage");
			RefreshTexts();
		}
	}

	public void SetChangeLanguageSceneMenu(string name)
	{
        // The order matters: the language is stored and the static strings are reloaded before any
        // menu is notified, so OnLanguageChange reads the new texts and not the old ones.
        GeneralGlobalVariables.SetMyLanguge(name);
        chosenLanguage = name;
        RefreshTexts();

        foreach (GameObject menu in arrAllMeniWithLanguage)
			menu.GetComponent<LanguageBase>().OnLanguageChange();
    }

    public static void RefreshTexts()
	{
        // The path is built as projectName + "/XML/Language/Language" + suffix, so with the suffix
        // "_eng" it ends in "Language_eng". When no resource exists at that path, the method
        // returns and leaves every string unchanged.
        TextAsset textAsset = (TextAsset)Resources.Load(GlobalVariables.projectName + "/XML/Language/Language" + chosenLanguage);
        if (textAsset == null)
		{
			return;
		}
		// Parsing runs outside the try block, so malformed XML throws out of this method instead
		// of being logged.
		XElement xElement = XElement.Parse(textAsset.ToString());
		IEnumerable<XElement> source = xElement.Elements();
		try
		{
			// Strings are read by position, not by element name: the root's children must appear
			// in exactly this order, and 67 of them (indexes 0–66) are needed. The file's order
			// does not match the field declaration order, for example index 24 is chooseChapter.
			// With fewer children, ElementAt throws and the catch logs the error. Fields read
			// before the missing index then hold the new text while the later ones keep their
			// previous values.
			soundOn = source.ElementAt(0).Value;
			soundOff = source.ElementAt(1).Value;
			languages = source.ElementAt(2).Value;
			rate = source.ElementAt(3).Value;
			setName = source.ElementAt(4).Value;
			removeAds = source.ElementAt(5).Value;
			restore = source.ElementAt(6).Value;
			chooseLanguage = source.ElementAt(7).Value;
			insertName = source.ElementAt(8).Value;
			end = source.ElementAt(9).Value;
			moreGames = source.ElementAt(10).Value;
			watchVideo = source.ElementAt(11).Value;
			chapter = source.ElementAt(12).Value;
			toBeContinue = source.ElementAt(13).Value;
			chapterUnlocked = source.ElementAt(14).Value;
			updatePopUp = source.ElementAt(15).Value;
			unlockAllChp = source.ElementAt(16).Value;
			completPrevious = source.ElementAt(17).Value;
			settings = source.ElementAt(18).Value;
			hairStyles = source.ElementAt(19).Value;
			hairColours = source.ElementAt(20).Value;
			hairAccessories = source.ElementAt(21).Value;
			eyeColours = source.ElementAt(22).Value;
			outfits = source.ElementAt(23).Value;
			chooseChapter = source.ElementAt(24).Value;
			contentText = source.ElementAt(25).Value;
			vibrateOn = source.ElementAt(26).Value;
			vibrateOff = source.ElementAt(27).Value;
			bugFixed = source.ElementAt(28).Value;
			reportProblem = source.ElementAt(29).Value;
			trailer = source.ElementAt(30).Value;
			play = source.ElementAt(31).Value;
			changeLang = source.ElementAt(32).Value;
			autoUpdate = source.ElementAt(33).Value;
			clearCache = source.ElementAt(34).Value;
			manualUpdate = source.ElementAt(35).Value;
			missingUpdate = source.ElementAt(36).Value;
			newChapter = source.ElementAt(37).Value;
			topComments = source.ElementAt(38).Value;
			post = source.ElementAt(39).Value;
			classic = source.ElementAt(40).Value;
			ombre = source.ElementAt(41).Value;
			adsQuestion = source.ElementAt(42).Value;
			yesContinue = source.ElementAt(43).Value;
			noExit = source.ElementAt(44).Value;
			noInternet = source.ElementAt(45).Value;
			exit = source.ElementAt(46).Value;
			shop = source.ElementAt(47).Value;
			bestBuy = source.ElementAt(48).Value;
			inApp1Title = source.ElementAt(49).Value;
			inApp1Desc = source.ElementAt(50).Value;
			inApp2Title = source.ElementAt(51).Value;
			inApp2Desc = source.ElementAt(52).Value;
			inApp3Title = source.ElementAt(53).Value;
			inApp3Desc = source.ElementAt(54).Value;
			unlockItem = source.ElementAt(55).Value;
			fastPass = source.ElementAt(56).Value;
			buy = source.ElementAt(57).Value;
			freeIn = source.ElementAt(58).Value;
			rewardText = source.ElementAt(59).Value;
			loyalty = source.ElementAt(60).Value;
			days = source.ElementAt(61).Value;
			serverError = source.ElementAt(62).Value;
			dailyTaskHeader = source.ElementAt(63).Value;
			dailyTaskReset = source.ElementAt(64).Value;
			dailyTaskTip = source.ElementAt(65).Value;
			successfulPurchase = source.ElementAt(66).Value;
			// Only the two right-to-left suffixes pass every loaded string through
			// ArabicFixer.Fix. The fix runs only after all 67 reads succeed. Each refresh reloads
			// the raw text from the file first, so a value is never passed through Fix twice.
			if (chosenLanguage == "_ar" || chosenLanguage == "_ir")
			{
				soundOn = ArabicFixer.Fix(soundOn, false, false);
				soundOff = ArabicFixer.Fix(soundOff, false, false);
				vibrateOn = ArabicFixer.Fix(vibrateOn, false, false);
				vibrateOff = ArabicFixer.Fix(vibrateOff, false, false);
				languages = ArabicFixer.Fix(languages, false, false);
				rate = ArabicFixer.Fix(rate, false, false);
				setName = ArabicFixer.Fix(setName, false, false);
				removeAds = ArabicFixer.Fix(removeAds, false, false);
				restore = ArabicFixer.Fix(restore, false, false);
				chooseLanguage = ArabicFixer.Fix(chooseLanguage, false, false);
				insertName = ArabicFixer.Fix(insertName, false, false);
				end = ArabicFixer.Fix(end, false, false);
				moreGames = ArabicFixer.Fix(moreGames, false, false);
				watchVideo = ArabicFixer.Fix(watchVideo, false, false);
				chapter = ArabicFixer.Fix(chapter, false, false);
				chooseChapter = ArabicFixer.Fix(chooseChapter, false, false);
				contentText = ArabicFixer.Fix(contentText, false, false);
				toBeContinue = ArabicFixer.Fix(toBeContinue, false, false);
				chapterUnlocked = ArabicFixer.Fix(chapterUnlocked, false, false);
				updatePopUp = ArabicFixer.Fix(updatePopUp, false, false);
				unlockAllChp = ArabicFixer.Fix(unlockAllChp, false, false);
				completPrevious = ArabicFixer.Fix(completPrevious, false, false);
				settings = ArabicFixer.Fix(settings, false, false);
				hairStyles = ArabicFixer.Fix(hairStyles, false, false);
				hairColours = ArabicFixer.Fix(hairColours, false, false);
				hairAccessories = ArabicFixer.Fix(hairAccessories, false, false);
				eyeColours = ArabicFixer.Fix(eyeColours, false, false);
				outfits = ArabicFixer.Fix(outfits, false, false);
				bugFixed = ArabicFixer.Fix(bugFixed, false, false);
				reportProblem = ArabicFixer.Fix(reportProblem, false, false);
				trailer = ArabicFixer.Fix(trailer, false, false);
				play = ArabicFixer.Fix(play, false, false);
				changeLang = ArabicFixer.Fix(changeLang, false, false);
				autoUpdate = ArabicFixer.Fix(autoUpdate, false, false);
				clearCache = ArabicFixer.Fix(clearCache, false, false);
				manualUpdate = ArabicFixer.Fix(manualUpdate, false, false);
				missingUpdate = ArabicFixer.Fix(missingUpdate, false, false);
				newChapter = ArabicFixer.Fix(newChapter, false, false);
				topComments = ArabicFixer.Fix(topComments, false, false);
				post = ArabicFixer.Fix(post, false, false);
				classic = ArabicFixer.Fix(classic, false, false);
				ombre = ArabicFixer.Fix(ombre, false, false);
				adsQuestion = ArabicFixer.Fix(adsQuestion, false, false);
				yesContinue = ArabicFixer.Fix(yesContinue, false, false);
				noExit = ArabicFixer.Fix(noExit, false, false);
				noInternet = ArabicFixer.Fix(noInternet, false, false);
				exit = ArabicFixer.Fix(exit, false, false);
				shop = ArabicFixer.Fix(shop, false, false);
				bestBuy = ArabicFixer.Fix(bestBuy, false, false);
				inApp1Title = ArabicFixer.Fix(inApp1Title, false, false);
				inApp1Desc = ArabicFixer.Fix(inApp1Desc, false, false);
				inApp2Title = ArabicFixer.Fix(inApp2Title, false, false);
				inApp2Desc = ArabicFixer.Fix(inApp2Desc, false, false);
				inApp3Title = ArabicFixer.Fix(inApp3Title, false, false);
				inApp3Desc = ArabicFixer.Fix(inApp3Desc, false, false);
				unlockItem = ArabicFixer.Fix(unlockItem, false, false);
				fastPass = ArabicFixer.Fix(fastPass, false, false);
				buy = ArabicFixer.Fix(buy, false, false);
				freeIn = ArabicFixer.Fix(freeIn, false, false);
				rewardText = ArabicFixer.Fix(rewardText, false, false);
				loyalty = ArabicFixer.Fix(loyalty, false, false);
				days = ArabicFixer.Fix(days, false, false);
				serverError = ArabicFixer.Fix(serverError, false, false);
				dailyTaskHeader = ArabicFixer.Fix(dailyTaskHeader, false, false);
				dailyTaskReset = ArabicFixer.Fix(dailyTaskReset, false, false);
				dailyTaskTip = ArabicFixer.Fix(dailyTaskTip, false, false);
				successfulPurchase = ArabicFixer.Fix(successfulPurchase, false, false);
			}
		}
		catch
		{
			// Any read failure ends up here, including a missing element. The Arabic pass is then
			// skipped entirely.
			Debug.Log("Error XML parssing....");
		}
	}

	/// <summary>
	/// Returns the font passed in unless the current suffix is listed. For example, "_ar" is found
	/// in badLanguages and gets fallBackFont, "_ko" gets koreanFont, and "_eng" matches neither
	/// list and returns myFont unchanged.
	/// </summary>
	public TMP_FontAsset GetFont(TMP_FontAsset myFont)
	{
		TMP_FontAsset result = myFont;
		// The empty-suffix check comes first because String.Contains("") is always true, and
		// without it an empty suffix would select fallBackFont.
		if (chosenLanguage != "" && badLanguages.Contains(chosenLanguage))
		{
			result = fallBackFont;
		}
		else if (chosenLanguage != "" && badLanguages2.Contains(chosenLanguage))
		{
			result = koreanFont;
		}
		return result;
	}
}
