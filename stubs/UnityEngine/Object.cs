// Stand-in for Unity 4's UnityEngine.Object, ScriptableObject and the script attributes: written from the game's
// calls and Unity's documented behaviour; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Copies a GameObject tree (or the tree of a component's GameObject); Awake runs at once.</summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, true, position, rotation);
        }

        /// <summary>Destroys a GameObject (with its children) or one component at the end of the frame.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.RequestDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component c) go = c.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.Snapshot())
            {
                if (go.IsPrefab || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>Copies GameObject trees as Instantiate does: fields Unity serialises, references into the tree remapped.</summary>
    static class Cloner
    {
        public static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            // Anything but a GameObject or Component fails this cast with an InvalidCastException,
            // whereas Unity's Instantiate also copies other objects such as a ScriptableObject.
            GameObject srcRoot = original as GameObject ?? ((Component)original).gameObject;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(srcRoot, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
                CopyFields(p.Key, p.Value, map);

            root.name = srcRoot.name + "(Clone)";
            // The copy's root is made active even when the original was inactive, unlike Unity,
            // which keeps the original's active state.
            root.SetActiveQuiet(true);
            Transform st = srcRoot.transform, rt = root.transform;
            rt.localScale = st.localScale;
            rt.position = place ? position : st.position;
            rt.rotation = place ? rotation : st.rotation;
            Engine.AwakeTree(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.SetActiveQuiet(src.activeSelf);
            map[src] = go;
            Transform t = go.transform;
            map[src.transform] = t;
            if (parent != null) t.SetParentLocal(parent);
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform)
                CopyTree(child.gameObject, t, map, pairs);
            return go;
        }

        static bool IsEngineType(Type t)
        {
            return t.Namespace == "UnityEngine";
        }

        /// <summary>Copies what Unity would serialise from one object to its copy.</summary>
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(src);
                    if (TryCopyValue(v, f.FieldType, map, out object nv))
                        f.SetValue(dst, nv);
                }
            }
        }

        static bool TryCopyValue(object v, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            if (v == null) return true;
            if (v is Object o)
            {
                if (map.TryGetValue(o, out Object m)) result = m;
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType) return true;
            if (v is Array arr)
            {
                Type et = type.GetElementType();
                Array na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    TryCopyValue(arr.GetValue(i), et, map, out object e);
                    na.SetValue(e, i);
                }
                result = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v)
                {
                    TryCopyValue(e, et, map, out object ne);
                    nl.Add(ne);
                }
                result = nl;
                return true;
            }
            // A field of any other reference type, such as a [Serializable] class, keeps what the
            // copy's constructor gave it, whereas Unity copies such classes field by field.
            return false;
        }
    }
}
