/*
 * When the hair-style panel opens, it shows the saved style: in ombre mode it clicks the ombre
 * button, otherwise it turns on the classic button's first child.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Blog
{
    public class HairStyleControl : MonoBehaviour
    {
        public EditorChapterManager editor;
        public Button ombre;
        public Button classic;

        private void OnEnable()
        {
            if (editor.ombre)
            {
                // Invoke runs all of the ombre button's handlers, not only the visual change.
                ombre.onClick.Invoke();
            }
            else
            {
                // The classic branch turns on a child object and does not run the button's
                // handlers.
                classic.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }
}
