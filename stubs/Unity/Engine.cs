// Stand-in for the Unity player loop: scenes, messages by reflection, coroutines, Invoke, deferred Destroy,
// Instantiate and simulated time. No engine is rebuilt: each frame is a fixed step driven by the host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal bool endOfFrame, done;
    }

    public static class Engine
    {
        /// <summary>
        /// Every frame advances a fixed 1/30 s of simulated time (times timeScale), unlike Unity,
        /// where frames follow the real clock.
        /// </summary>
        public const float FrameStep = 1f / 30f;

        internal sealed class SceneRecord
        {
            public string name;
            public int buildIndex;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        class Timed { public float at; public Action action; }
        class InvokeCall { public MonoBehaviour owner; public string method; public float at; }

        static readonly List<(string name, Action build)> buildScenes = new List<(string, Action)>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Timed> timers = new List<Timed>();
        static readonly List<Action> posted = new List<Action>();
        static readonly List<Object> toDestroy = new List<Object>();
        static SceneRecord dontDestroy = new SceneRecord { name = "DontDestroyOnLoad", buildIndex = -1 };
        static SceneRecord active, loading;
        static int building;
        static int buildingAsset;
        static Action pendingLoad;

        internal static int frameCount;
        internal static float time;

        /// <summary>The build's scenes, in build order; the scene stand-ins register themselves here.</summary>
        public static void RegisterScene(string name, Action build)
        {
            buildScenes.RemoveAll(s => s.name == name);
            buildScenes.Add((name, build));
        }

        /// <summary>Starts a fresh engine: no objects, time 0, PlayerPrefs read from the data folder.</summary>
        public static void Reset(string persistentDataPath = null)
        {
            behaviours.Clear(); coroutines.Clear(); invokes.Clear(); timers.Clear(); posted.Clear(); toDestroy.Clear();
            dontDestroy = new SceneRecord { name = "DontDestroyOnLoad", buildIndex = -1 };
            active = loading = null; building = buildingAsset = 0; pendingLoad = null;
            frameCount = 0; time = 0f; Time.timeScale = 1f;
            Input.Clear();
            ResetStatics();
            Application.SetDataPath(persistentDataPath);
            Application.quitRequested = false;
            PlayerPrefs.Reload();
            Resources.Clear();
            SceneManager.ClearEvents();
        }

        /// <summary>A new start is a new process on the device: the game's static fields (singletons, progress in memory)
        /// and the plug-ins' (push handlers, billing) begin again from their initial values.</summary>
        static void ResetStatics()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                bool game = asm.GetName().Name == "Blog";
                if (!game && asm != typeof(Engine).Assembly) continue;
                foreach (var type in asm.GetTypes())
                {
                    if (type.IsGenericTypeDefinition || type.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) continue;
                    if (!game && !(type.Namespace ?? "").StartsWith("Firebase") && type.Namespace != "UnityEngine.Purchasing") continue;
                    var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsLiteral).ToList();
                    if (fields.Count == 0 || fields.Any(f => f.IsInitOnly)) continue;
                    foreach (var f in fields) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    if (type.TypeInitializer == null) continue;
                    var again = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
                    var il = again.GetILGenerator();
                    il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer);
                    il.Emit(System.Reflection.Emit.OpCodes.Ret);
                    try { again.Invoke(null, null); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        internal static SceneRecord ActiveScene { get { return active; } }

        // ---- scenes ----
        internal static int SceneIndex(string name) { return buildScenes.FindIndex(s => s.name == name); }

        internal static void RequestLoad(int index) { pendingLoad = () => LoadNow(index); }

        /// <summary>Loads a scene at once (the host's start); inside a frame, SceneManager.LoadScene waits for its end.</summary>
        public static void LoadScene(string name) { LoadNow(SceneIndex(name)); }

        internal static void LoadNow(int index)
        {
            if (index < 0 || index >= buildScenes.Count) { Debug.LogError("Scene with build index " + index + " couldn't be loaded"); return; }
            if (active != null)
                foreach (var go in active.roots.ToArray()) DestroyNow(go);
            var rec = new SceneRecord { name = buildScenes[index].name, buildIndex = index };
            loading = rec;
            building++;
            try { buildScenes[index].build(); }
            finally { building--; }
            active = rec;
            loading = null;
            foreach (var go in rec.roots.ToArray()) Activate(go);
            SceneManager.RaiseLoaded(new Scene(rec));
        }

        /// <summary>Builds an asset (a prefab): its objects belong to no scene and get no messages until instantiated.</summary>
        public static T BuildAsset<T>(Func<T> build)
        {
            buildingAsset++;
            try { return build(); }
            finally { buildingAsset--; }
        }

        internal static void Created(GameObject go)
        {
            if (buildingAsset > 0) { go.isAsset = true; return; }
            AddRoot(go);
        }

        internal static void AddRoot(GameObject go)
        {
            if (go.isAsset) return;
            var rec = go.persistent ? dontDestroy : loading ?? active;
            // With no scene loaded, a new object starts an Untitled scene, which becomes the
            // active one; Unity always has a scene.
            if (rec == null) { active = rec = new SceneRecord { name = "Untitled", buildIndex = -1 }; }
            go.scene = rec;
            rec.roots.Add(go);
        }

        /// <summary>DontDestroyOnLoad: the root moves out of its scene, so later loads keep it.</summary>
        internal static void KeepOnLoad(GameObject go)
        {
            go.persistent = true;
            if (go.isAsset || go.scene == dontDestroy) return;
            RemoveRoot(go);
            AddRoot(go);
            foreach (var t in go.transform.SelfAndDescendants(true)) t.gameObject.scene = dontDestroy;
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.scene?.roots.Remove(go);
            dontDestroy.roots.Remove(go);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var scenes = new List<SceneRecord>();
            if (active != null) scenes.Add(active);
            scenes.Add(dontDestroy);
            foreach (var rec in scenes)
                foreach (var root in rec.roots.ToArray())
                    foreach (var t in root.transform.SelfAndDescendants(true))
                        if (!t.gameObject.destroyed) yield return t.gameObject;
        }

        internal static GameObject Find(string path)
        {
            var parts = path.TrimStart('/').Split('/');
            foreach (var go in AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!path.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        // ---- messages ----
        internal static bool Suppressed(GameObject go) { return building > 0 || buildingAsset > 0 || go.isAsset; }

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.isAsset) return;
            behaviours.Add(mb);
            if (!Suppressed(c.gameObject) && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void ComponentRegistered(Component c)
        {
            if (c is MonoBehaviour mb && !behaviours.Contains(mb)) behaviours.Add(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        /// <summary>Awake/OnEnable over a tree that has just become active (scene load, Instantiate, SetActive).</summary>
        internal static void Activate(GameObject go)
        {
            if (Suppressed(go) || !go.activeInHierarchy) return;
            foreach (var t in go.transform.SelfAndDescendants(false).ToList())
            {
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && t.gameObject.activeInHierarchy) Wake(mb);
                foreach (var an in t.gameObject.components.OfType<Animator>().ToList()) if (an.enabled) an.OnEnable();
                foreach (var au in t.gameObject.components.OfType<AudioSource>().ToList()) if (au.enabled) au.Enabled(true);
            }
        }

        internal static void ActivationChanged(GameObject go, bool now)
        {
            if (Suppressed(go)) return;
            if (now) { Activate(go); return; }
            foreach (var t in go.transform.SelfAndDescendants(true).ToList())
            {
                if (!t.gameObject.activeSelf && t != go.transform) continue;
                foreach (var au in t.gameObject.components.OfType<AudioSource>()) au.Enabled(false);
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    coroutines.RemoveAll(c => c.owner == mb);
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool now)
        {
            if (Suppressed(b.gameObject) || !b.gameObject.activeInHierarchy) return;
            (b as AudioSource)?.Enabled(now);
            var mb = b as MonoBehaviour;
            if (mb == null) return;
            if (now) Wake(mb);
            else Call(mb, "OnDisable");
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            // A message binds to a method of that name declared below MonoBehaviour, searching the
            // nearest class first. The overload with the closest parameter count wins, and only
            // zero or one parameter is accepted.
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => Math.Abs(x.GetParameters().Length - args)).FirstOrDefault();
                if (m != null && m.GetParameters().Length <= 1) return m;
            }
            return null;
        }

        static object Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Invoke(mb, m, null);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var result = m.Invoke(mb, args);
                if (result is IEnumerator routine && m.Name != "GetEnumerator") StartCoroutine(mb, routine, m.Name);
                return result;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                var m = FindMethod(mb.GetType(), name, hasValue ? 1 : 0);
                if (m == null) continue;
                Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }

        // ---- coroutines, Invoke, timers ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            c.waitFor = null; c.endOfFrame = false; c.resumeAt = 0f;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); moved = false; c.stack.Clear(); }
                if (c.done) return;
                if (!moved)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (cur is WaitForSeconds w) c.resumeAt = time + w.seconds;
                else if (cur is WaitForEndOfFrame) c.endOfFrame = true;
                else if (cur is Coroutine || cur is AsyncOperation) c.waitFor = cur;
                c.resumeAt = Math.Max(c.resumeAt, time + 0.0001f);
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.endOfFrame) return false;
            if (c.waitFor is Coroutine other && !other.done) return false;
            if (c.waitFor is AsyncOperation op && !op.isDone) return false;
            return time >= c.resumeAt;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, at = time + delay });
        }

        /// <summary>Runs an action after a simulated delay (animation events, timed Destroy).</summary>
        public static void After(float delay, Action action) { timers.Add(new Timed { at = time + delay, action = action }); }
        /// <summary>Runs an action at the start of the next frame (answers from the Java side and other threads).</summary>
        public static void Post(Action action) { lock (posted) posted.Add(action); }

        // ---- destroy ----
        internal static void DestroyLater(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            if (t > 0f) After(t, () => DestroyNow(obj));
            else if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            // Destroying a Transform destroys its whole GameObject here, unlike Unity, which
            // refuses to destroy a Transform.
            if (obj is Transform tr) obj = tr.gameObject;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                foreach (var t in go.transform.SelfAndDescendants(true).Reverse().ToList())
                    foreach (var c in t.gameObject.components.ToList()) DestroyComponent(c, wasActive && t.gameObject.activeInHierarchy);
                foreach (var t in go.transform.SelfAndDescendants(true).ToList()) t.gameObject.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else RemoveRoot(go);
                return;
            }
            if (obj is Component comp)
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                coroutines.RemoveAll(x => x.owner == mb);
                invokes.RemoveAll(x => x.owner == mb);
                if (!mb.gameObject.isAsset)
                {
                    if (active && mb.enabled && mb.awoken) Call(mb, "OnDisable");
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- the frame ----
        /// <summary>One frame: Start, Update, coroutines, Invoke, LateUpdate, timers, end of frame, then a pending scene load.</summary>
        public static void Frame()
        {
            frameCount++;
            time += FrameStep * Time.timeScale;
            List<Action> now;
            lock (posted) { now = posted.ToList(); posted.Clear(); }
            foreach (var a in now) Guard(a);

            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "Update");

            foreach (var c in coroutines.ToList())
                if (!c.done && coroutines.Contains(c) && Ready(c)) Step(c);

            foreach (var i in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(i);
                if (i.owner.destroyed) continue;
                var m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m != null) Invoke(i.owner, m, null);
            }

            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");

            foreach (var t in timers.Where(t => t.at <= time).ToList()) { timers.Remove(t); Guard(t.action); }

            foreach (var c in coroutines.Where(c => c.endOfFrame).ToList())
                if (!c.done) Step(c);

            foreach (var o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();

            SceneManager.Tick();
            var load = pendingLoad;
            pendingLoad = null;
            load?.Invoke();
        }

        /// <summary>Runs frames for a simulated time.</summary>
        public static void RunFor(float seconds)
        {
            // Time is rounded to whole frames with at least one, so RunFor(0) runs one frame and
            // RunFor(1) runs 30.
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
