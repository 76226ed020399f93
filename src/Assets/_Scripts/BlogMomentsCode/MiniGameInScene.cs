/*
 * Runs a one-shot mini game. Awake finds a sibling next button, the boar and bear children and two
 * particle systems by name, then shows only the animal chosen by the static animalName. Fire
 * triggers the kill and stop animations, restarts both particle effects, plays a sound and sets
 * isFireStarted. LateUpdate then polls until the outer particle system stops emitting, and
 * MiniGameFinished clicks the next button and hides this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Blog
{
    public class MiniGameInScene : MonoBehaviour
    {
        /// <summary>
        /// Must be set before this object wakes. Any value other than Boar shows the bear and plays
        /// the fireball sound.
        /// </summary>
        public static string animalName = "Boar";
        Button btnNext;
        private GameObject boar;
        private GameObject bear;
        private GameObject animal;

        private ParticleSystem particle1;
        private ParticleSystem particle2;
        private bool isFireStarted;

        private void Awake()
        {
            btnNext = transform.parent.Find("ButtonNext").GetComponent<Button>();
            boar = transform.Find("Boar").gameObject;
            bear = transform.Find("Bear").gameObject;
            particle1 = transform.Find("Particle System").GetComponent<ParticleSystem>();
            particle2 = transform.Find("Particle System/Particle System").GetComponent<ParticleSystem>();

            if (animalName == "Boar")
            {
                animal = boar;
                boar.SetActive(true);
                bear.SetActive(false);
            }
            else
            {
                animal = bear;
                bear.SetActive(true);
                boar.SetActive(false);
            }
        }

        private void LateUpdate()
        {
            if (isFireStarted)
            {
                // Checks only the outer system. The flag is cleared first so MiniGameFinished runs
                // just once.
                if (!particle1.isEmitting)
                {
                    isFireStarted = false;
                    MiniGameFinished();
                }
            }


        }

        public void Fire()
        {
            if (animal != null)
            {
                animal.GetComponent<Animator>().SetTrigger("isKilled");
                gameObject.GetComponent<Animator>().SetTrigger("isStoped");


                ParticleSystem.EmissionModule emission;
                emission = particle1.emission;
                emission.enabled = true;
                // Stop followed by Play restarts the effect from the beginning even if it already
                // played.
                particle1.Stop();
                particle1.Play();

                emission = particle2.emission;
                emission.enabled = true;
                particle2.Stop();
                particle2.Play();

                isFireStarted = true;

                if (animalName == "Boar")
                    SoundManager.instance.SoundAction("FireArrow");
                else
                    SoundManager.instance.SoundAction("FireBall");
            }
        }

        public void MiniGameFinished()
        {
            btnNext.onClick.Invoke();
            gameObject.SetActive(false);
        }

    }
}
