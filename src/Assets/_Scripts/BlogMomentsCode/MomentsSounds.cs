/*
 * Provides callbacks for a moment's playback: playing the next clip of a fixed sequence, passing
 * the animation's end to MomentHolder, vibrating, and switching every listed renderer between the
 * normal and glitch materials.
 */
using UnityEngine;

namespace Blog
{
    public class MomentsSounds : MonoBehaviour
    {
        public AudioClip[] audioInOrder;
        int counter = 0;

        public Anima2D.SpriteMeshInstance[] spriteMesh;
        public SpriteRenderer[] spriteRenderer;
        public Material normal, glitch;

        public void PlayNextSound()
        {
            // A new AudioSource is added on every call, even after the clips run out. It plays
            // only when sound is on, but counter advances either way.
            var audio = gameObject.AddComponent<AudioSource>();
            
            if (audioInOrder.Length > counter)
            {
                audio.clip = audioInOrder[counter];
                counter++;
                if (SoundManager.soundOn)
                {
                    audio.Play();
                }
            }
        }

        public void AnimationEndEvent()
        {
            MomentHolder.instance.AnimationEndedEvent();
        }

        public void Vibrate()
        {
            SoundManager.Vibrate();
        }

        public void GlitchOn()
        {
            foreach (var s in spriteMesh)
            {
                s.sharedMaterial = glitch;
            }

            foreach (var s in spriteRenderer)
            {
                s.sharedMaterial = glitch;
            }
        }

        public void GlitchOff()
        {
            foreach (var s in spriteMesh)
            {
                s.sharedMaterial = normal;
            }

            foreach (var s in spriteRenderer)
            {
                s.sharedMaterial = normal;
            }
        }
    }
}
