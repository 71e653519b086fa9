// Stand-in for Unity 4's UnityEngine.GameObject and SendMessage: written from the game's calls and Unity's
// documented behaviour; not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, prefab;
        bool active = true;
        readonly Transform tr;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            Engine.Register(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>True for a prefab (an asset marked by the host) and everything under it.</summary>
        internal bool IsPrefab { get { return prefab || (tr.parent != null && tr.parent.gameObject.IsPrefab); } }

        /// <summary>
        /// Apart from running Awake on objects that become active and stopping coroutines under one
        /// that becomes inactive, this stub sends no OnEnable or OnDisable, unlike Unity, which
        /// sends them to the object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was && !now) Engine.StopCoroutinesIn(this);
            if (!was && now) Engine.AwakeTree(this);
        }

        internal void SetActiveQuiet(bool value) { active = value; }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds what RequireComponent names first; Awake runs at once unless a scene is being built.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Engine.AwakeNew(mb);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// <summary>On this object or a descendant, active ones only, depth first.</summary>
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in tr)
            {
                c = child.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        /// <summary>An active object by name, or by a path "A/B" (an object named B whose parent is named A).</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.Trim('/').Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in Engine.Snapshot())
            {
                if (go.name != parts[parts.Length - 1] || go.IsPrefab || !go.activeInHierarchy) continue;
                Transform t = go.tr;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && rooted && t.parent != null) ok = false;
                if (ok) return go;
            }
            return null;
        }

        /// <summary>
        /// Any tag string, defined or not, gives the matching active objects or an empty array in
        /// this stub, unlike Unity, which throws a UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.Snapshot())
                if (go.tag == tag && !go.IsPrefab && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }

        public void SendMessageUpwards(string methodName) { Messages.SendUpwards(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { Messages.SendUpwards(this, methodName, value, true, SendMessageOptions.RequireReceiver); }

    }

    /// <summary>Finds script methods by name (public or private, on the class or a base class) and calls them.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Candidates(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            found = list.ToArray();
            cache[(type, name)] = found;
            return found;
        }

        /// <summary>The method a message with (or without) an argument reaches, or null.</summary>
        internal static MethodInfo Find(Type type, string name, bool hasArg)
        {
            MethodInfo[] c = Candidates(type, name);
            foreach (MethodInfo m in c)
                if (m.GetParameters().Length == (hasArg ? 1 : 0)) return m;
            return c.Length > 0 ? c[0] : null;
        }

        /// <summary>Calls the method; a thrown exception is printed as Unity logs it. A returned IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, MethodInfo m, object value, bool hasArg)
        {
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                object v = hasArg ? value : null;
                // A one-parameter method reached by a message with no argument gets null or the
                // type's default value in this stub, whereas Unity logs that the function requires
                // a parameter and does not call it.
                if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
                else if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, pt);
                args = new[] { v };
            }
            object result;
            try
            {
                result = m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.PrintException(e.InnerException ?? e);
                return;
            }
            catch (Exception e)
            {
                Engine.PrintException(e);
                return;
            }
            if (result is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
        }

        internal static bool Deliver(GameObject go, string name, object value, bool hasArg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = Find(mb.GetType(), name, hasArg);
                if (m == null) continue;
                received = true;
                Call(mb, m, value, hasArg);
            }
            return received;
        }

        static void NoReceiver(GameObject go, string name, SendMessageOptions options, bool received)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
                Engine.Print("error: SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        internal static void Send(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
        {
            if (!go || !go.activeInHierarchy) return;
            NoReceiver(go, name, options, Deliver(go, name, value, hasArg));
        }

        internal static void SendUpwards(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
        {
            if (!go || !go.activeInHierarchy) return;
            bool received = false;
            for (Transform t = go.transform; t != null; t = t.parent)
                received |= Deliver(t.gameObject, name, value, hasArg);
            NoReceiver(go, name, options, received);
        }

    }
}
