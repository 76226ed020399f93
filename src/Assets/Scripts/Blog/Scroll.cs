/*
 * Fills and positions a horizontal strip of item buttons inside a ScrollRect. Awake hides the
 * ButtonEmpty template and hooks the ScrollRect's value changes. AddList destroys the old
 * children, clones the template once per item, attaches the named component and sends it SetData.
 * LateUpdate acts on deferred flags: refreshLaguage sends OnLanguageChange to active items, and
 * refreshPrice sends RefreshUnlockItemData. ScrollToLast picks the chapter to focus, and
 * ScrollToPosition shifts the content so that chapter comes into view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Blog
{
	public class Scroll : MonoBehaviour
	{


		protected GameObject buttonEmpty;
		public bool refreshLaguage;
		public bool refreshPrice;

		public Material lockedMaterial;
		public Material unlockedMaterial;

		/// <summary>
		/// Set while AddList rebuilds and cleared two seconds later by ClearFlag;
		/// ScrollingFromUpdate returns early while it is set.
		/// </summary>
		protected bool onClear;
		bool inScrollFunction;

		public void Awake()
		{
			// The template must be a direct child named ButtonEmpty and the parent must hold a
			// ScrollRect, or Awake throws.
			buttonEmpty = transform.Find("ButtonEmpty").gameObject;
			buttonEmpty.SetActive(false);
			transform.parent.GetComponent<ScrollRect>().onValueChanged.AddListener((Vector2 a) =>
			{
				OnScrolling();
			});
		}

		void LateUpdate()
		{
			if (refreshLaguage)
			{
				refreshLaguage = false;
				foreach (Transform item in transform)
				{
					// Skips the template and inactive items, such as promotions hidden by
					// RemoveAds.
					if (item.name != "ButtonEmpty" && item.gameObject.activeInHierarchy)
					{
						item.SendMessage("OnLanguageChange");
					}
				}
			}

			if (isCalled)
			{
				isCalled = false;
				ScrollingFromUpdate();
			}
			if (refreshPrice)
			{
				refreshPrice = false;
				foreach (Transform item in transform)
				{
					if (item.name != "ButtonEmpty")
					{
						item.SendMessage("RefreshUnlockItemData");
					}
				}
			}
		}


		public void ClearScroll()
		{
			for (int i = 0; inScrollFunction && i < 1000; i++)
			{

			}
			foreach (Transform item in transform)
			{
				if (item.name != "ButtonEmpty")
				{
					// Destroy takes effect at the end of the frame, so old children are still
					// present until then.
					Destroy(item.gameObject);
				}
			}
		}

		void ClearFlag()
		{
			onClear = false;
			OnScrolling();
		}

		public GameObject AddButton(int i)
		{
			// Clones the template under this transform with its local scale. The fourth child is
			// renamed to the one-based index, so i = 0 gives "1".
			GameObject btn = Instantiate(buttonEmpty, buttonEmpty.transform.position, buttonEmpty.transform.rotation);
			btn.SetActive(true);
			btn.transform.SetParent(transform);
			btn.transform.localScale = buttonEmpty.transform.localScale;
			btn.transform.GetChild(3).gameObject.name = (i + 1).ToString();
			return btn;
		}

		public void AddButton(string componentName, object data, int i)
		{
			GameObject btn = AddButton(i);
			// Type.GetType resolves a namespace-qualified name like Blog.ScrolItemChapter from
			// this assembly.
			btn.AddComponent(System.Type.GetType(componentName));
			// Materials are copied before SetData because SetData calls OnStatusChange, which
			// assigns them.
			if (componentName.CompareTo("Blog.ScrolItemChapter") == 0)
			{
				btn.GetComponent<ScrolItemChapter>().lockedMaterial = lockedMaterial;
				btn.GetComponent<ScrolItemChapter>().unlockedMaterial = unlockedMaterial;
			}
			btn.GetComponent(System.Type.GetType(componentName)).SendMessage("SetData", data);
			// Reads storyBook.listChapter by the item's position, so the list passed to AddList
			// must line up with listChapter.
			if (GlobalVariables.storyBook.listChapter[i].state == GlobalEnum.ChapterStatus.Promotion || GlobalVariables.storyBook.listChapter[i].state == GlobalEnum.ChapterStatus.End)
			{
				btn.transform.GetChild(3).gameObject.SetActive(false);
			}

			// With RemoveAds set, promotion buttons are built but hidden.
			if (GlobalVariables.storyBook.listChapter[i].state == GlobalEnum.ChapterStatus.Promotion && PlayerPrefs.GetInt("RemoveAds") == 1)
			{
				btn.SetActive(false);
			}
		}

		public void Test(int num)
		{
			ClearScroll();
			for (int i = 0; i < num; i++)
			{
				AddButton(i);
			}
		}

		public void AddList(string name, List<object> listItems)
		{
			onClear = true;
			ClearScroll();
			int i = 0;
			foreach (object itemGeneral in listItems)
			{
				AddButton(name, itemGeneral, i);
				i++;
			}
			Invoke("ClearFlag", 2);
			// Language text is pushed to the new items in the next LateUpdate.
			refreshLaguage = true;
		}

		bool isCalled;

		public void OnScrolling()
		{
			isCalled = true;
		}

		void ScrollingFromUpdate()
		{
			if (onClear)
			{
				return;
			}
		}


		private string tempNameScrollTo = string.Empty;

		public void ScrollToLast()
		{
			tempNameScrollTo = string.Empty;
			StoryChapter tempChapter = null;
			// Walks chapters in order, stopping before the first End, Lock or Promotion chapter
			// and stopping on the first FreeToUnlock. The target is therefore the last open
			// chapter or the first one waiting. If the first chapter ends the walk, the preview
			// gets null and the name stays empty.
			foreach (StoryChapter item in GlobalVariables.storyBook.listChapter)
			{
				if (item.state == GlobalEnum.ChapterStatus.End ||
					item.state == GlobalEnum.ChapterStatus.Lock ||
					item.state == GlobalEnum.ChapterStatus.Promotion)
				{
					break;
				}

				tempNameScrollTo = item.name;
				tempChapter = item;

				if (item.state == GlobalEnum.ChapterStatus.FreeToUnlock)
				{
					break;
				}
			}
			ChapterPreview.instance.SetStoryChapter(tempChapter, null);
			ScrollToPosition();
		}

		public void ScrollToPosition()
		{
			int val = -1;
			int.TryParse(tempNameScrollTo, out val);
			if (val > -1)
			{
				float spacing = transform.GetComponent<HorizontalLayoutGroup>().spacing;
				float paddingLeft = transform.GetComponent<HorizontalLayoutGroup>().padding.left;
				float resultForThisButton = paddingLeft;
				float halfsize = 0.0f;

				// base value for first button
				foreach (Transform item in transform)
				{
					ScrolItemChapter itemChapter = item.GetComponent<ScrolItemChapter>();
					// regular button
					if (itemChapter != null)
					{

						if (itemChapter.data.name != tempNameScrollTo)
						{
							float width = item.GetComponent<RectTransform>().rect.width;

							resultForThisButton += (width + spacing);
							halfsize = width / 2;
						}
						else
						{
							break;
						}
					}
					else
					{
						if (item.name != "ButtonEmpty")
						{
							float width = item.GetComponent<RectTransform>().rect.width;
							if (width > 0)
							{
								resultForThisButton += -(width + spacing);
							}
						}
					}
				}
				// Example: padding 10, spacing 20 and two 200-wide buttons before the target give
				// 10 + 220 + 220 = 450. halfsize is 100, so 450 + 20 - 50 = 420, and the content
				// moves to x = -420.
				resultForThisButton = resultForThisButton + spacing - (halfsize / 2);
				transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-resultForThisButton, transform.GetComponent<RectTransform>().anchoredPosition.y);
			}
		}

	}
}
