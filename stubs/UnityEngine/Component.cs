// Stand-in for Unity 4's UnityEngine.Component, Behaviour, MonoBehaviour, coroutines and Invoke: written from the
// game's calls and Unity's documented behaviour; not Unity's code.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }

        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Collider collider { get { return go.collider; } }
        public Renderer renderer { get { return go.renderer; } }
        public Camera camera { get { return go.camera; } }
        public GUIText guiText { get { return go.guiText; } }
        public AudioSource audio { get { return go.audio; } }

        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { go.SendMessageUpwards(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        /// <summary>
        /// Setting this only changes a flag in this stub, so no OnEnable or OnDisable is sent,
        /// unlike Unity, which calls them when a behaviour is enabled or disabled.
        /// </summary>
        public bool enabled { get { return on; } set { on = value; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }


    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int waitFrame;
        internal double waitUntil = double.NegativeInfinity;
        internal Coroutine waitFor;

        /// <summary>Runs until the next yield; records what it waits for.</summary>
        internal void Step()
        {
            waitFor = null;
            waitUntil = double.NegativeInfinity;
            waitFrame = 0;
            if (done) return;
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Engine.PrintException(e);
                done = true;
                return;
            }
            object y = routine.Current;
            if (y is Coroutine c && !c.done) { waitFor = c; return; }
            if (y is WaitForSeconds w) { waitUntil = Time.timeD + w.seconds; return; }
            waitFrame = Engine.frameCount + 1;
        }

        internal bool Due
        {
            get
            {
                if (waitFor != null) return waitFor.done;
                if (waitUntil != double.NegativeInfinity) return Time.timeD + 1e-5 >= waitUntil;
                return Engine.frameCount >= waitFrame;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield at once; the engine resumes it each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Run(routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Engine.Print("error: Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.PrintException(e.InnerException ?? e);
                return null;
            }
            return Run(routine);
        }

        Coroutine Run(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Engine.Print("error: Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = this, routine = routine };
            co.Step();
            if (!co.done) Engine.coroutines.Add(co);
            return co;
        }

        /// <summary>Calls the method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.timeD + time });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => i.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
