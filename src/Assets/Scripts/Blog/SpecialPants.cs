/*
 * Hides noge while this component is enabled and shows it again when it is disabled.
 */
using UnityEngine;

namespace Blog
{
	public class SpecialPants : MonoBehaviour
	{
		public GameObject noge;

		private void OnEnable()
		{
			noge.SetActive(false);
		}
		private void OnDisable()
		{
			noge.SetActive(true);
		}
	}
}
