/*
 * Maps three mood methods to one static SoundManager sound each: bark, growl and crying.
 */
using UnityEngine;

namespace Blog
{
	public class DogSounds : MonoBehaviour
	{

		public void Joy()
		{
            SoundManager.PlayBark();
		}

		public void Angry()
		{
            SoundManager.PlayDogGrowling();
		}

		public void Sad()
		{
            SoundManager.PlayDogCrying();
		}
	}
}
