// Stand-in for Unity's Component, Behaviour, MonoBehaviour (Invoke, coroutines), AudioSource and Animator.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.tr : null; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled is a plain field write here, so no OnEnable or OnDisable runs, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.Now + time });
        }

        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.method == methodName); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = null;
            foreach (MethodInfo x in Engine.Methods(GetType(), methodName)) { m = x; break; }
            if (m == null) { Engine.Log("error: Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator routine = null;
            Engine.Safe(() => routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null));
            return routine == null ? null : StartCoroutine(routine);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (go == null || !go.activeInHierarchy)
            {
                Engine.Log("error: Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wake;

        internal void Step()
        {
            bool more = false;
            Engine.Safe(() => more = routine.MoveNext());
            // Only WaitForSeconds delays a coroutine in this stub, and any other yielded value
            // resumes it on the next frame. That includes a nested Coroutine, which Unity would
            // wait on until it finishes.
            WaitForSeconds w = more ? routine.Current as WaitForSeconds : null;
            if (!more) Engine.coroutines.Remove(this);
            else wake = Engine.Now + (w != null ? w.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class AudioSource : Behaviour
    {
        public AudioRolloffMode rolloffMode;
        public float spread;
        public float maxDistance = 500;
        public AudioClip clip;

        public void Play()
        {
            if (enabled && go != null && go.activeInHierarchy && clip != null) Engine.Log("sound: " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// Play does nothing here, while Unity's Animator switches to the named state.
        /// </summary>
        public void Play(string stateName) { }
    }
}
