/*
 * Shows or hides the object this component sits on, as asked.
 */
using UnityEngine;

namespace Blog
{
	public class EditorScroll : MonoBehaviour
	{
		public void ToggleScroll(bool show)
		{
			gameObject.SetActive(show);
		}
	}
}
