/*
 * Stores the input field's current text as the dog's name in GlobalVariables.
 */
using TMPro;
using UnityEngine;

namespace Blog
{
	public class SetDogName : MonoBehaviour
	{
		public TMP_InputField inputField;

		public void SetNameOfDog()
		{
			GlobalVariables.SetDogName(inputField.text);
		}
	}
}
