// Stand-in for TextMesh Pro (TMPro): text components, the input field and font assets, as plain values.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft = 257, TopRight = 260 }

    [System.Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2 }

    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        public string text = "";
        public TMP_FontAsset font;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
        public FontStyles fontStyle;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        /// <summary>
        /// A plain field: unlike TextMesh Pro's setter, setting it raises no onValueChanged.
        /// </summary>
        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
    }
}
