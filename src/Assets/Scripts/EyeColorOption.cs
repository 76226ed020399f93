/*
 * A radio-style eye-colour choice. Selecting one option highlights it, greys out any other option
 * in its list that is highlighted, and writes its number to the editor's eyeColorOption. An option
 * with invokeClick clicks its own button when enabled, so a default choice applies itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Blog
{
    public class EyeColorOption : MonoBehaviour
    {
        public GameObject selected;
        public GameObject grayscale;
        public int opt;
        public List<EyeColorOption> otherOptions;
        public bool invokeClick;

        private void OnEnable()
        {
            if (invokeClick)
            {
                // This runs every handler wired to the button, not only Select.
                this.GetComponent<Button>().onClick.Invoke();
            }
        }

        public void Select()
        {
            selected.SetActive(true);
            grayscale.SetActive(false);
            // Only options whose highlight is visible are switched back to grayscale.
            foreach (EyeColorOption otherOption in otherOptions)
            {
                if (otherOption.selected.activeInHierarchy)
                {
                    otherOption.selected.SetActive(false);
                    otherOption.grayscale.SetActive(true);
                }
            }
            // The value goes to the first EditorChapterManager found in the scene.
            FindObjectOfType<EditorChapterManager>().eyeColorOption = opt;
        }

        /// <summary>
        /// Leaves grayscale as it is, unlike the swap done in Select.
        /// </summary>
        public void Deselect()
        {
            selected.SetActive(false);
        }
    }
}
