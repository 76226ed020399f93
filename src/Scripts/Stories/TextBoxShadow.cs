/*
 * Each frame, copies the story text box's text and alignment into this object's TextMeshPro label,
 * with line breaks removed.
 */
using TMPro;
using UnityEngine;

namespace Blog
{
    public class TextBoxShadow : MonoBehaviour
    {
        TextMeshProUGUI myText;
        StoryManager _storyManager;

        // Start is called before the first frame update
        void Start()
        {
            myText = GetComponent<TextMeshProUGUI>();
            // Needs a scene object named Aplikacija that has a StoryManager; without it, Start
            // throws.
            _storyManager = GameObject.Find("Aplikacija").GetComponent<StoryManager>();
        }

        void LateUpdate()
        {
            // LateUpdate runs after every Update, so the copy picks up text changed earlier in the
            // same frame.
            myText.text = _storyManager._textBox.GetText().text.Replace(System.Environment.NewLine, string.Empty);
            myText.alignment = _storyManager._textBox.GetText().alignment;
        }
    }
}
