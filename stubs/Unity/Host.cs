// Stand-in for the device that hosts the game: it starts the engine on a scene, runs frames, and passes a user's input
// (a tap on a button, typed text, the Android back key, a push message) to the game. The Player and the tests call these.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>How long each command lets the game run, in simulated seconds.</summary>
        public const float CommandTime = 1f;

        /// <summary>Starts the engine on the scene (build index 0 when null), with PlayerPrefs and files in dataDir.</summary>
        public static void Start(string scene = null, string dataDir = null)
        {
            Engine.Reset(dataDir);
            if (scene == null) Engine.LoadNow(0);
            else Engine.LoadScene(scene);
            Engine.RunFor(CommandTime);
        }

        public static string Scene { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

        public static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (var t = go.transform; t != null; t = t.parent) parts.Insert(0, t.name);
            return string.Join("/", parts);
        }

        /// <summary>The object at a full path from its root, active or not.</summary>
        /// A trailing "[k]" picks the k-th (from 0) of objects that share the path, e.g. a list's "ButtonEmpty(Clone)[1]".
        public static GameObject At(string path)
        {
            int k = 0, i = path.LastIndexOf('[');
            if (path.EndsWith("]") && i > 0 && int.TryParse(path.Substring(i + 1, path.Length - i - 2), out k)) path = path.Substring(0, i);
            return Engine.AllObjects().Where(g => PathOf(g) == path).Skip(k).FirstOrDefault();
        }

        static bool Interactable(Selectable s) { return s.isActiveAndEnabled && s.IsInteractable(); }

        /// <summary>False under a CanvasGroup that is faded out (alpha 0): nothing of it can be seen.</summary>
        static bool Visible(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && group.alpha <= 0f) return false;
            }
            return true;
        }

        /// <summary>The active scene, each visible text (and input field) with its path and value, each sound playing, each
        /// button that a tap reaches; a path that several objects share gets [k], the k-th of them, as click takes it.</summary>
        public static string Look()
        {
            var sb = new StringBuilder("scene " + Scene + "\n");
            var buttons = new List<string>();
            foreach (var go in Engine.AllObjects().Where(g => g.activeInHierarchy && Visible(g)))
            {
                foreach (var c in go.components)
                {
                    string text = null;
                    if (c is TMP_Text tmp && tmp.enabled) text = tmp.text;
                    else if (c is Text t && t.enabled) text = t.text;
                    else if (c is TMP_InputField tf && tf.enabled) text = tf.text + " ";
                    else if (c is Slider sl && sl.enabled) text = sl.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(text)) sb.Append("text   ").Append(PathOf(go)).Append(": ").Append(text.Replace("\n", "\\n")).Append('\n');
                    if (c is AudioSource a && a.isPlaying) sb.Append("sound  ").Append(PathOf(go)).Append(": ").Append(a.clip.name).Append('\n');
                    if (c is Button b && Interactable(b)) buttons.Add(PathOf(go));
                }
            }
            var seen = new Dictionary<string, int>();
            foreach (var b in buttons)
            {
                seen[b] = seen.TryGetValue(b, out var k) ? k + 1 : 0;
                sb.Append("button ").Append(b).Append(seen[b] > 0 ? "[" + seen[b] + "]" : "").Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>A tap on the button at the path; an inactive or non-interactable button is refused.</summary>
        public static string Click(string path)
        {
            var go = At(path);
            var button = go?.GetComponent<Button>();
            if (button == null) return "no button at " + path;
            if (!go.activeInHierarchy || !Interactable(button)) return "refused: " + path + " is not active or not interactable";
            button.onClick.Invoke();
            Engine.RunFor(CommandTime);
            return "clicked " + path;
        }

        /// <summary>Types into the input field at the path and ends the edit, as the keyboard's Done does.</summary>
        public static string Type(string path, string text)
        {
            var go = At(path);
            if (go == null || !go.activeInHierarchy) return "no active input field at " + path;
            var field = go.GetComponent<TMP_InputField>();
            if (field == null) return "no input field at " + path;
            field.text = text;
            field.onEndEdit.Invoke(text);
            Engine.RunFor(CommandTime);
            return "typed into " + path;
        }

        public static void Wait(float seconds) { Engine.RunFor(seconds); }

        /// <summary>The Android back key: Input.GetKeyDown(KeyCode.Escape) is true for one frame.</summary>
        public static void Back()
        {
            Input.Press(KeyCode.Escape);
            Engine.RunFor(CommandTime);
        }

        /// <summary>A push message with that data arrives through Firebase Messaging.</summary>
        public static void Push(string key, string value)
        {
            Firebase.Messaging.FirebaseMessaging.Raise(key, value);
            Engine.RunFor(CommandTime);
        }
    }
}
