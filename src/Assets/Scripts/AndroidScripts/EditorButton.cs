/*
 * Gives a UI button a selected and an unselected look and ties that state to an EditorScroll.
 * ChangeMode swaps the background sprite and the detail color, then shows or hides myScroll. The
 * button named ButtonBojaOciju also toggles the ScrollEyes child of HolderZaIzmene. With
 * invokeClick set, Start fires the button's own onClick once, so its listeners run as if it had
 * been pressed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Blog
{
	[RequireComponent(typeof(Button))]
	public class EditorButton : MonoBehaviour
	{
		// Start is called before the first frame update
		void Start()
		{
			if (invokeClick)
				GetComponent<Button>().onClick.Invoke();
		}

		bool selectedMode;
		public bool invokeClick;
		[Header("Images")]
		public Image buttonBackground;
		public Image buttonDetail;
		[Header("Sprites")]
		public Sprite unselectedBackgroundSprite;
		public Sprite selectedBackgroundSprite;
		[Header("Colors")]
		public Color unselectedDetailSprite;
		public Color selectedDetailSprite;
		[Header("MyScroll")]
		public EditorScroll myScroll;

		public void ChangeMode(bool selected)
		{
			selectedMode = selected;
			if (selectedMode)
			{
				buttonBackground.sprite = selectedBackgroundSprite;
				buttonDetail.color = selectedDetailSprite;
				myScroll.ToggleScroll(true);
				// GameObject.Find only finds active objects, so HolderZaIzmene must be active here
				// or the chained call throws; transform.Find also reaches inactive children.
				if (gameObject.name == "ButtonBojaOciju")
					UnityEngine.GameObject.Find("HolderZaIzmene").transform.Find("ScrollEyes").gameObject.SetActive(true);
			}
			else
			{
				buttonBackground.sprite = unselectedBackgroundSprite;
				buttonDetail.color = unselectedDetailSprite;
				myScroll.ToggleScroll(false);
				if (gameObject.name == "ButtonBojaOciju")
					UnityEngine.GameObject.Find("HolderZaIzmene").transform.Find("ScrollEyes").gameObject.SetActive(false);
			}
		}
	}
}
