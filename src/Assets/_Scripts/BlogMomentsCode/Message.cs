/*
 * Lets a caller remove the TextBoxShadow component from this message, and does nothing when none
 * is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Blog
{
    public class Message : MonoBehaviour
    {
        public TextBoxShadow textScript;

        public void RemoveTextBoxShadow()
        {
            if (textScript != null)
            {
                Destroy(textScript);
            }
        }
    }
}
