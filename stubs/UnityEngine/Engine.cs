// Stand-in for Unity 4's player loop (object registry, scene loading, the frame's events): the host-only API
// `Engine`, written from the game's calls and Unity's documented behaviour; not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine: scenes, frames, input, prefabs, output. Not part of Unity.</summary>
    public static class Engine
    {
        /// <summary>Real seconds per frame.</summary>
        public const float Step = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int frameCount;
        static bool building, inFrame;
        static string pendingLoad;

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        /// <summary>Every printed line goes through Print; by default to the console.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Print(string line) { Output?.Invoke(line); }

        /// <summary>True once Application.Quit ran (OnApplicationQuit delivered, prefs saved).</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Destroys every object, clears scenes, time, input and the quit flag; reloads PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear();
            scenes.Clear();
            destroys.Clear();
            coroutines.Clear();
            invokes.Clear();
            frameCount = 0;
            building = inFrame = false;
            pendingLoad = null;
            Time.Reset();
            Input.Reset();
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            AudioListener.pause = false;
            QuitRequested = false;
            Application.loadedLevelName = "";
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Destroys all not kept, builds the scene, then Awakes all; prints "scene: name".</summary>
        public static void LoadScene(string name)
        {
            pendingLoad = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Print("error: Level '" + name + "' couldn't be loaded");
                return;
            }
            Print("scene: " + name);
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep && !go.prefab) Kill(go);
            Application.loadedLevelName = name;
            building = true;
            try
            {
                build();
            }
            catch (Exception e)
            {
                PrintException(e);
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray()) AwakeObject(go);
        }

        internal static void RequestLoad(string name) { pendingLoad = name; }

        /// <summary>One frame: Start, FixedUpdate, physics, the host's input (as NGUI sends it from Update), Update,
        /// coroutines and invokes, LateUpdate, destroys, a load.</summary>
        public static void RunFrame(Action input = null)
        {
            if (inFrame) return;
            inFrame = true;
            try
            {
                frameCount++;
                Time.Advance();
                foreach (GameObject go in Snapshot())
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && Live(mb)) EnsureStarted(mb);
                if (Time.timeScale != 0f)
                {
                    Broadcast("FixedUpdate");
                    Physics.Simulate(Time.deltaTime);
                }
                input?.Invoke();
                Broadcast("Update");
                RunCoroutines();
                RunInvokes();
                Broadcast("LateUpdate");
                RunDestroys();
            }
            finally
            {
                inFrame = false;
            }
            if (pendingLoad != null) LoadScene(pendingLoad);
        }

        /// <summary>Runs frames for that many real seconds.</summary>
        public static void Wait(float seconds)
        {
            int n = (int)Math.Round(seconds / Step);
            for (int i = 0; i < n; i++) RunFrame();
        }

        /// <summary>An asset: not found by Find/FindObjectOfType, gets no events, kept across loads.</summary>
        public static void MarkPrefab(GameObject go) { go.prefab = true; }

        public static void SetMouse(Vector3 screenPos, bool down) { Input.mousePos = screenPos; Input.mouseDown = down; }
        public static void SetAcceleration(Vector3 a) { Input.accel = a; }
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) Input.keys.Add(key);
            else Input.keys.Remove(key);
        }

        /// <summary>That message to every component of every active object, no receiver required.</summary>
        public static void SendToAll(string method)
        {
            foreach (GameObject go in Snapshot())
                if (!go.destroyed && go.activeInHierarchy) Messages.Deliver(go, method, null, false);
        }

        internal static void PrintException(Exception e)
        {
            string first = "";
            if (e.StackTrace != null)
            {
                string[] lines = e.StackTrace.Split('\n');
                if (lines.Length > 0) first = " " + lines[0].Trim();
            }
            Print("error: " + e.Message + first);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Live, non-prefab objects in creation order.</summary>
        internal static GameObject[] Snapshot()
        {
            List<GameObject> list = new List<GameObject>(objects.Count);
            foreach (GameObject go in objects)
                if (!go.destroyed && !go.IsPrefab) list.Add(go);
            return list.ToArray();
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.started) return;
            mb.started = true;
            CallEvent(mb, "Start");
        }

        static void CallEvent(MonoBehaviour mb, string name)
        {
            MethodInfo m = Messages.Find(mb.GetType(), name, false);
            if (m != null) Messages.Call(mb, m, null, false);
        }

        static void Broadcast(string name)
        {
            foreach (GameObject go in Snapshot())
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || !Live(mb)) continue;
                    EnsureStarted(mb);
                    if (Live(mb)) CallEvent(mb, name);
                }
        }

        /// <summary>Awake for a component just added (deferred while a scene is being built or on a prefab).</summary>
        internal static void AwakeNew(MonoBehaviour mb)
        {
            if (building || mb.gameObject.IsPrefab || mb.awoken) return;
            mb.awoken = true;
            CallEvent(mb, "Awake");
        }

        /// <summary>Awake for every component of an object and its active children not yet awoken.</summary>
        internal static void AwakeTree(GameObject root)
        {
            if (building) return;
            AwakeObject(root);
            foreach (Transform child in root.transform) AwakeTree(child.gameObject);
        }

        static void AwakeObject(GameObject go)
        {
            if (go.destroyed || go.IsPrefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && !mb.awoken && go.activeInHierarchy)
                {
                    mb.awoken = true;
                    CallEvent(mb, "Awake");
                }
        }

        internal static void StopCoroutinesIn(GameObject root)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner.transform.IsChildOf(root.transform)) co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.Due) Resume(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Steps a coroutine; one that ends lets those waiting on it go on in the same frame.</summary>
        static void Resume(Coroutine co)
        {
            co.Step();
            if (!co.done) return;
            foreach (Coroutine w in coroutines.ToArray())
                if (!w.done && w.waitFor == co && !w.owner.destroyed && w.owner.gameObject.activeInHierarchy) Resume(w);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || Time.timeD + 1e-5 < inv.due) continue;
                invokes.Remove(inv);
                if (inv.owner.destroyed) continue;
                MethodInfo m = Messages.Find(inv.owner.GetType(), inv.method, false);
                if (m != null) Messages.Call(inv.owner, m, null, false);
                else Print("error: Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        /// <summary>Destroy(obj, t): at the end of the frame once t seconds (scaled) have passed.</summary>
        internal static void RequestDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));
        }

        static void RunDestroys()
        {
            Predicate<KeyValuePair<Object, double>> due = d => Time.timeD + 1e-5 >= d.Value;
            List<KeyValuePair<Object, double>> now = destroys.FindAll(due);
            destroys.RemoveAll(due);
            foreach (KeyValuePair<Object, double> d in now) DestroyNow(d.Key);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go) Kill(go);
            else if (obj is Transform) Print("error: Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            go.transform.SetParentLocal(null);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }
    }
}
