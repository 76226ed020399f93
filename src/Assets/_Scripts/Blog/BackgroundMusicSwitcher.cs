/*
 * Plays the assigned clip as background music through SoundManager when any scene except Gameplay
 * wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Blog
{
	public class BackgroundMusicSwitcher : MonoBehaviour
	{
		public AudioClip backgroundMusic;

		void Awake()
		{
			if (SceneManager.GetActiveScene().name != "Gameplay")
			{
				PlayAudio(backgroundMusic);
			}
		}

		public void PlayAudio(AudioClip audioClip)
		{
			// The clip is stored even when no SoundManager instance exists.
			backgroundMusic = audioClip;
			if (SoundManager.instance != null)
			{
				SoundManager.instance.PlayBackgroundMusic(backgroundMusic);
			}
		}
		
	}

}
