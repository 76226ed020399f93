/*
 * Drives one chapter button in the chapter scroll. SetData stores the StoryChapter and fills the
 * thumbnail and labels, then OnStatusChange sets the slider, video button, lock text and material
 * for the chapter's state. For FreeToUnlock chapters, SetDurationTime reads the remaining wait
 * from NotificationLogic and updates the progress slider. It re-arms RefreshUnlockTime until the
 * wait runs out, then unlocks the chapter. OnClick branches on isEndChapter and the state to
 * preview, start a reward ad, open the chapter, show a popup, play the trailer or open a promotion
 * link.
 */
namespace Blog
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.Events;
	using UnityEngine.UI;
	using TMPro;
	public class ScrolItemChapter : ScrollItem<StoryChapter> {

		public bool isEndChapter;
		public Material lockedMaterial;
		public Material unlockedMaterial;
		/// <summary>
		/// Seconds between countdown refreshes. SetDurationTime lowers it to 1 once less than an
		/// hour remains, and nothing raises it again.
		/// </summary>
		float refreshrate = 60;

		public void Start()
		{
			base.Start();
			// In the end menu this item registers itself as the chapter to unlock and fills the
			// preview shortly after.
			if (SceneManager.GetActiveScene().name == "EndMenu")
			{
				ChapterPreview.instance.chapterToUnlock = gameObject;
				StartCoroutine(ChapterSetting());
			}
		}

		public IEnumerator ChapterSetting()
		{
			// Fills the preview 0.2 seconds after Start, then sets chapterToUnlock again after
			// SetStoryChapter has run.
			yield return new WaitForSeconds(0.2f);
			ChapterPreview.instance.SetStoryChapter(data, this);
			ChapterPreview.instance.chapterToUnlock = gameObject;
		}

		override public void OnClick()
		{

			// A non-end chapter only previews, plus a reward ad when it is FreeToUnlock. End
			// chapters act on every state except the default.
			if (!isEndChapter)
			{
				ChapterPreview.instance.SetStoryChapter(data, this);
				switch (data.state)
				{
					case GlobalEnum.ChapterStatus.FreeToUnlock:
						// Chapter names are numeric, and the stored reward index is zero-based, so
						// chapter "3" stores 2. int.Parse throws on a non-numeric name.
						PlayerPrefs.SetInt("ChapterReward", int.Parse(data.name) - 1);
						PlayerPrefs.Save();
						ZenvirixCMS.Instance.FlurryEvent("GetReward" + data.name);
						ZenvirixCMS.Instance.ShowAd("Reward");
						break;
				}
			}
			else
			{
				switch (data.state)
				{
					case GlobalEnum.ChapterStatus.Unlock:
						// Uses the same zero-based mapping, so chapter "3" selects story index 2
						// before the next scene loads.
						GlobalVariables.SetChapterStory(int.Parse(data.name) - 1);
						GameObject.Find("Canvas").GetComponent<ScenaControler>().GoToNextScene();
						break;
					case GlobalEnum.ChapterStatus.FreeToUnlock:
						PlayerPrefs.SetInt("ChapterReward", int.Parse(data.name) - 1);
						PlayerPrefs.Save();
						ZenvirixCMS.Instance.FlurryEvent("GetReward" + data.name);
						ZenvirixCMS.Instance.ShowAd("Reward");
						break;
					case GlobalEnum.ChapterStatus.Lock:
						// A player name of TestericLock unlocks a locked chapter at once and
						// refreshes the button instead of showing the popup.
						if (GlobalVariables.strMyName == "TestericLock")
						{
							GlobalVariables.storyBook.SetChapterUnlock(data);
							OnStatusChange();
						}
						else
						{
							// The finish-previous popup is looked up only in MainMenu; in other
							// scenes a locked click does nothing.
							if (SceneManager.GetActiveScene().name == "MainMenu")
								GameObject.Find("Canvas").transform.Find("PopUp").GetComponent<PopUpManager>().ShowFinishPrevious();
						}
						break;
					case GlobalEnum.ChapterStatus.End:
						ZenvirixCMS.Instance.FlurryEvent("BlogTrailerChapter");
						Aplikacija.Instance.WatchTrailer();
						break;
					case GlobalEnum.ChapterStatus.Promotion:
						// The analytics event is chosen by the chapter name; in both cases the
						// chapter's linkgp is opened.
						if (data.name == "teenStory")
						{
							ZenvirixCMS.Instance.FlurryEvent("Promotion_Teen");
						}
						else
						{
							ZenvirixCMS.Instance.FlurryEvent("Promotion_Vampire");
						}

						Application.OpenURL(data.linkgp);
						break;
					default:
						break;
				}
			}
		}

		override public void SetData(System.Object objData)
		{
			data = (StoryChapter)objData;
			// If SetData arrives before Start has run, Start is called first so button is
			// available for the lookups below.
			if (button == null)
			{
				Start();
			}
			// The thumbnail key is "chapter_" plus the name, e.g. "chapter_3". A missing sprite
			// throws KeyNotFoundException.
			button.transform.Find("Chapter_Img").GetComponent<Image>().sprite = ScrollManager.dicSpriteChapterThumb["chapter_" + data.name];
			switch (data.state)
			{
				case GlobalEnum.ChapterStatus.Promotion:
					// Promotion chapters show their localized name for the current language; every
					// other state shows the chapter word plus the number.
					button.transform.Find("Chapter/Text").GetComponent<TextMeshProUGUI>().text = data.dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
					button.transform.Find("Chapter/TextLock").GetComponent<TextMeshProUGUI>().text = data.dicNameLanguages[GeneralGlobalVariables.strMyLanguage];
					break;
				default:
					button.transform.Find("Chapter/Text").GetComponent<TextMeshProUGUI>().text = LanguageManager.chapter + " " + data.name;
					button.transform.Find("Chapter/TextLock").GetComponent<TextMeshProUGUI>().text = LanguageManager.chapter + " " + data.name;
					button.transform.Find("WatchTrailer/TextHolder/Text").GetComponent<TextMeshProUGUI>().text = LanguageManager.trailer;
					break;
			}
			OnStatusChange();
		}

		public void OnStatusChange()
		{
			switch (data.state)
			{
				// Unlock and Promotion share the unlocked look and stop any running countdown.
				case GlobalEnum.ChapterStatus.Unlock:
				case GlobalEnum.ChapterStatus.Promotion:
					button.transform.Find("Slider").gameObject.SetActive(false);
					button.transform.Find("Chapter/ButtonWatchVideo").gameObject.SetActive(false);
					button.transform.Find("Chapter_Img").GetComponent<Image>().material = unlockedMaterial;
					button.transform.Find("Chapter/Text").gameObject.SetActive(true);
					button.transform.Find("Chapter/TextLock").gameObject.SetActive(false);
					// Stopping by name works because the countdown is always started by name in
					// SetDurationTime.
					StopCoroutine("RefreshUnlockTime");
					break;
				case GlobalEnum.ChapterStatus.FreeToUnlock:
					button.transform.Find("Slider").gameObject.SetActive(true);
					button.transform.Find("Chapter/ButtonWatchVideo").gameObject.SetActive(true);
					button.transform.Find("Chapter_Img").GetComponent<Image>().material = lockedMaterial;
					button.transform.Find("Chapter/Text").gameObject.SetActive(false);
					button.transform.Find("Chapter/TextLock").gameObject.SetActive(true);
					// Starts the countdown. If the wait is already over, this unlocks the chapter
					// and re-enters OnStatusChange with the new state.
					SetDurationTime();
					break;
				case GlobalEnum.ChapterStatus.Lock:
					button.transform.Find("Slider").gameObject.SetActive(false);
					button.transform.Find("Chapter/ButtonWatchVideo").gameObject.SetActive(false);
					button.transform.Find("Chapter_Img").GetComponent<Image>().material = lockedMaterial;
					button.transform.Find("Chapter/Text").gameObject.SetActive(true);
					button.transform.Find("Chapter/TextLock").gameObject.SetActive(false);
					break;
				case GlobalEnum.ChapterStatus.End:
					button.transform.Find("Slider").gameObject.SetActive(false);
					button.transform.Find("Chapter/ButtonWatchVideo").gameObject.SetActive(false);
					button.transform.Find("Chapter_Img").GetComponent<Image>().material = unlockedMaterial;
					button.transform.Find("Chapter/Text").gameObject.SetActive(true);
					button.transform.Find("Chapter/TextLock").gameObject.SetActive(false);
					// The trailer button is shown only in EndMenu.
					if (SceneManager.GetActiveScene().name == "EndMenu")
					{
						button.transform.Find("WatchTrailer").gameObject.SetActive(true);
					}
					else
					{
						button.transform.Find("WatchTrailer").gameObject.SetActive(false);
					}
					break;
				default:
					break;
			}
		}
	

		override public void OnLanguageChange()
		{
		}
		public override void RefreshUnlockItemData()
		{
		}

		/// <summary>
		/// Waits refreshrate seconds, then calls SetDurationTime, which starts the next run, so the
		/// countdown repeats until the duration reaches zero.
		/// </summary>
		IEnumerator RefreshUnlockTime()
		{
			yield return new WaitForSeconds(refreshrate);
			SetDurationTime();
		}

		public void SetDurationTime()
		{
			NotificationLogic notif = ZenvirixCMS.Instance.gameObject.GetComponent<NotificationLogic>();
			// Remaining seconds before the chapter frees up. Zero or less unlocks it, refreshes
			// the button and updates the preview if one exists.
			int duration = notif.CheckChapterTime(data.name);
			if (duration <= 0)
			{
				GlobalVariables.storyBook.SetChapterUnlock(data);
				OnStatusChange();
				if (ChapterPreview.instance != null)
				{
					ChapterPreview.instance.CheckIfNeedUpdate(data, this);
				}
			}
			else
			{
				button.transform.Find("Slider/TextTime").GetComponent<TextMeshProUGUI>().text = notif.GetFormatedTime(duration);
				// This is the elapsed fraction of the full wait. With 7200 s total and 5400 s
				// left, 1 - 5400/7200 = 0.25. Anything below 0.05 is raised to 0.05, so the bar
				// never shows empty.
				float progress = 1f - ((float)duration / (float)notif.GetChapterDurationInSeconds(data.name));
				progress = (progress < 0.05f) ? 0.05f : progress;
				button.transform.Find("Slider").GetComponent<Slider>().value = progress;
				if (duration < 3600)
				{
					refreshrate = 1;
				}
				StartCoroutine("RefreshUnlockTime");
			}
		}
	}
}
