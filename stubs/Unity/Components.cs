// Stand-in for UnityEngine's built-in components and SceneManagement: Animator (parameters and layer weights as plain
// values, a current state, and the animation events a scene stand-in registers), Camera, Renderer/SpriteRenderer,
// TextMesh, Canvas, CanvasGroup; SceneManager (LoadScene at the end of the frame, LoadSceneAsync, sceneLoaded).
// Nothing is drawn or animated.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        /// <summary>What a clip does when a parameter is set (or on entry when the parameter is null): the state it goes
        /// to, and the animation event it fires at the clip's end.</summary>
        public class Clip
        {
            public string parameter, state, method;
            public object value, argument;
            public float length;
        }

        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        // not readonly, so that Instantiate copies them: a clone keeps its clips and layers (Unity shares the controller)
        List<Clip> clips = new List<Clip>();
        List<string> layers = new List<string> { "Base Layer" };
        AnimatorStateInfo current;


        /// <summary>The scene stand-in registers the clips and their events (Unity keeps them in the controller asset).</summary>
        public Animator AddClip(string parameter, object value, string state, float length, string method = null, object argument = null)
        {
            clips.Add(new Clip { parameter = parameter, value = value, state = state, length = length, method = method, argument = argument });
            return this;
        }
        public Animator AddLayer(string name) { layers.Add(name); return this; }

        internal void OnEnable() { Fire(null, null); }   // Engine.Activate: the entry state when the object becomes active

        void Fire(string parameter, object value)
        {
            if (!isActiveAndEnabled) return;
            foreach (var clip in clips.Where(c => c.parameter == parameter && (c.value == null || c.value.Equals(value))).ToList())
            {
                if (clip.state != null) current = new AnimatorStateInfo { state = clip.state };
                if (clip.method == null) continue;
                var target = gameObject;
                Engine.After(clip.length, () =>
                {
                    if (target && target.activeInHierarchy && current.state == (clip.state ?? current.state))
                    {
                        if (clip.argument != null) target.SendMessage(clip.method, clip.argument);
                        else target.SendMessage(clip.method);
                    }
                });
            }
        }

        void Set(string name, object value) { parameters[name] = value; Fire(name, value); }
        public void SetTrigger(string name) { Set(name, true); }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { Set(name, value); }
        public void SetInteger(string name, int value) { Set(name, value); }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        /// <summary>
        /// The layer index is ignored: every layer reports the single state set by the last
        /// matching clip, with no blending or transition time, unlike Unity.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return current; }
        public int GetLayerIndex(string layerName) { return layers.IndexOf(layerName); }
        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { return layerWeights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1f : 0f; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public RenderTexture targetTexture { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        /// <summary>
        /// This is the same object as material, unlike Unity, where reading material gives the
        /// renderer its own copy of the shared material.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public struct Bounds
    {
        public Vector3 center;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Bounds bounds { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly Engine.SceneRecord record;
        internal Scene(Engine.SceneRecord record) { this.record = record; }
        public string name { get { return record?.name; } }
        public int buildIndex { get { return record?.buildIndex ?? -1; } }
    }

    public static class SceneManager
    {
        static readonly List<(AsyncOperation op, int index)> asyncLoads = new List<(AsyncOperation, int)>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void ClearEvents() { sceneLoaded = null; asyncLoads.Clear(); }
        internal static void RaiseLoaded(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try { handler(scene, LoadSceneMode.Single); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        public static Scene GetActiveScene() { return new Scene(Engine.ActiveScene); }

        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.RequestLoad(Engine.SceneIndex(sceneName)); }
        /// <summary>
        /// The mode is ignored, so an additive load replaces the scene, and sceneLoaded always
        /// reports Single, unlike Unity.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            asyncLoads.Add((op, sceneBuildIndex));
            return op;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Engine.SceneIndex(sceneName)); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }

        /// <summary>Each frame: loading runs up to 0.9, then the scene comes in once allowSceneActivation is true.</summary>
        internal static void Tick()
        {
            foreach (var (op, index) in asyncLoads.ToList())
            {
                // Progress rises a fixed 0.3 per Tick: 0.3, 0.6, then 0.9 after three Ticks. The
                // scene comes in on the fourth Tick at the earliest, whereas in Unity the speed
                // depends on the scene.
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
                if (!op.allowSceneActivation) continue;
                asyncLoads.Remove((op, index));
                Engine.LoadNow(index);
                op.progress = 1f;
                op.isDone = true;
            }
        }
    }
}
