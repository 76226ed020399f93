// Stand-in for Unity's Object.Instantiate: clones a GameObject tree with its components. Serialized fields are copied
// (lists and [Serializable] classes deeply); references into the cloned tree point at the copies, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is Component comp)
            {
                var tree = (GameObject)Clone(comp.gameObject, parent);
                int index = comp.gameObject.components.IndexOf(comp);
                return tree.components[index];
            }
            if (!(original is GameObject source))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                var map0 = new Dictionary<object, object>();
                CopyFields(original, copy, map0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            GameObject clone = Engine.BuildAsset(() => CloneTree(source, map));
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            clone.name = source.name + "(Clone)";
            foreach (var t in clone.transform.SelfAndDescendants(true)) t.gameObject.isAsset = false;
            clone.transform.parentValue = null;
            if (parent != null) { parent.children.Add(clone.transform); clone.transform.parentValue = parent; SetScene(clone, parent.gameObject.scene); }
            else Engine.AddRoot(clone);
            foreach (var t in clone.transform.SelfAndDescendants(true))
            {
                if (t != clone.transform) t.gameObject.scene = clone.scene;
                foreach (var c in t.gameObject.components) Engine.ComponentRegistered(c);
            }
            Engine.Activate(clone);
            return clone;
        }

        static void SetScene(GameObject go, Engine.SceneRecord scene)
        {
            foreach (var t in go.transform.SelfAndDescendants(true)) t.gameObject.scene = scene;
        }

        internal static void Place(Object clone, Vector3 position, Quaternion rotation)
        {
            var t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t == null) return;
            t.position = position;
            t.rotation = rotation;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelfValue;
            map[source] = go;
            var st = source.transform;
            var gt = go.transform;
            gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
            var sr = (RectTransform)st;
            var gr = (RectTransform)gt;
            gr.anchoredPosition = sr.anchoredPosition; gr.sizeDelta = sr.sizeDelta; gr.pivot = sr.pivot;
            gr.offsetMin = sr.offsetMin; gr.offsetMax = sr.offsetMax;
            map[st] = gt;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in st.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentValue = gt;
                gt.children.Add(cc.transform);
            }
            return go;
        }

        static bool EngineInternal(FieldInfo f)
        {
            var d = f.DeclaringType;
            return d == typeof(Object) || d == typeof(Component) || d == typeof(Behaviour) || d == typeof(MonoBehaviour)
                || d == typeof(GameObject) || d == typeof(Transform) || d == typeof(RectTransform);
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || EngineInternal(f)) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;   // the stand-in's own components
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, Copy(f.GetValue(from), map));
            if (from is Behaviour b && to is Behaviour tb) SetEnabledQuietly(tb, b.enabled);
        }

        static void SetEnabledQuietly(Behaviour b, bool value)
        {
            typeof(Behaviour).GetField("enabledValue", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(b, value);
        }

        /// <summary>A UnityEvent keeps its persistent (serialized) listeners, pointed at the copies; runtime ones are not copied.</summary>
        static object CopyEvent(object ev, Dictionary<object, object> map)
        {
            var copy = Activator.CreateInstance(ev.GetType(), true);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            foreach (var name in new[] { "persistentCalls", "persistentStates" })
            {
                var f = typeof(Events.UnityEventBase).GetField(name, flags);
                var to = (IList)f.GetValue(copy);
                foreach (var item in (IList)f.GetValue(ev)) to.Add(Copy(item, map));
            }
            return copy;
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (value is Delegate d)
                return d.Target != null && map.TryGetValue(d.Target, out var target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
            if (type.IsArray)
            {
                var arr = (Array)value;
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Copy(arr.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(Copy(item, map));
                return list;
            }
            // A struct is returned as it stands, so a reference inside a serializable struct is
            // not redirected to the copy in the cloned tree, unlike Unity, whose Instantiate
            // redirects references held in serialized structs too.
            if (type.IsValueType) return value;
            if (value is Events.UnityEventBase) return CopyEvent(value, map);
            // A value whose class lacks [Serializable] is shared with the clone by reference,
            // unlike Unity, which does not serialize such a field, so there the clone keeps the
            // value its own constructor or initializer gave, often null.
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var obj = Activator.CreateInstance(type, true);
            CopyFields(value, obj, map);
            return obj;
        }
    }
}
