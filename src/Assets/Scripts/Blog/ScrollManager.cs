/*
 * Builds the chapter scroll. Awake indexes the thumbnail sprites by asset name into a static
 * dictionary that chapter buttons read. OpenScroll gathers the storyBook chapters, hands them to
 * Scroll.AddList and then focuses the last reachable chapter. OpenScrollAfter restarts a delayed
 * OpenScroll, so repeated calls within the delay collapse into one.
 */
namespace Blog
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class ScrollManager : MonoBehaviour
	{
		Scroll scroll;
		public Sprite[] spriteChapterThumb;
		public static Dictionary<string, Sprite> dicSpriteChapterThumb;
		public void Awake()
		{
			scroll = GetComponent<Scroll>();
			dicSpriteChapterThumb = new Dictionary<string, Sprite>();
			foreach (var item in spriteChapterThumb)
			{
				// Duplicate sprite names make Dictionary.Add throw.
				dicSpriteChapterThumb.Add(item.name, item);
			}
		}

		public void OpenScrollAfter(string name)
		{
			StopCoroutine("OpenScrollAfterCorutine");
			StartCoroutine("OpenScrollAfterCorutine", name);
		}

		IEnumerator OpenScrollAfterCorutine(string name)
		{
			yield return new WaitForSeconds(GeneralGlobalVariables.timeForScrollRefresh);
			OpenScroll(name);
		}

		public void OpenScroll(string name)
		{
			bool AddNative = false;

			List<object> listItems = new List<object>();
			switch (name)
			{
				case "Chapter":
					foreach (var item in GlobalVariables.storyBook.listChapter)
					{
						// With RemoveAds set, waiting chapters are unlocked before listing, so
						// their buttons show as unlocked.
						if (PlayerPrefs.GetInt("RemoveAds",0) == 1 && item.state == GlobalEnum.ChapterStatus.FreeToUnlock)
						{
							GlobalVariables.storyBook.SetChapterUnlock(item);
						}
						listItems.Add(item);
					}
					scroll.AddList("Blog.ScrolItemChapter", listItems);
					break;
				default:
					Debug.LogError("Pozvana je kategorija sa razlicitim imenom: - " + name);
					break;
			}
			if (AddNative == false)
			{
				StartCoroutine("AddNativeAds");
			}


			scroll.ScrollToLast();
		}
		public System.Collections.IList createList(System.Type myType)
		{
			// Builds an empty List<T> for a type known only at runtime and returns it through the
			// non-generic IList.
			System.Type genericListType = typeof(List<>).MakeGenericType(myType);
			return (System.Collections.IList)System.Activator.CreateInstance(genericListType);
		}

		IEnumerator AddNativeAds()
		{
			yield return null;
		}
	}
}
