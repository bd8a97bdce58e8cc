// Stand-in for Unity's GameObject: components, activity, SendMessage and Find.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>
        /// Every object gets a RectTransform here, even where Unity would give a plain Transform.
        /// </summary>
        internal readonly RectTransform tr = new RectTransform();
        internal readonly List<Component> comps = new List<Component>();
        internal bool active = true, template;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            tr.go = this;
            comps.Add(tr);
            if (inScene) Engine.roots.Add(tr);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return !destroyed && active && (tr.p == null ? !template : tr.p.go.activeInHierarchy); } }

        /// <summary>
        /// Activating runs only Awake for behaviours not yet awoken. Unity would also call
        /// OnEnable, and OnDisable when deactivating.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Activate(this);
            else Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps)
                if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            if (tr is T) return (T)(object)tr;
            T c = new T();
            c.go = this;
            Engine.InitStrings(c);
            comps.Add(c);
            Engine.Activate(this);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (Component c in comps.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                foreach (MethodInfo m in Engine.Methods(c.GetType(), methodName))
                {
                    found = true;
                    object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
                    Engine.Safe(() => m.Invoke(c, args));
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Engine.Log("error: SendMessage " + methodName + " has no receiver");
        }

        /// <summary>
        /// Only a whole object name matches here, while Unity's Find also accepts a path such as
        /// Parent/Child.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.ActiveObjects())
                if (g.name == name) return g;
            return null;
        }
    }
}
