// Stand-in for Unity's player: loads scenes, runs frames, clicks, drags, keys, and renders the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Host
    {
        public static Host Current;
        public readonly List<string> Log = new List<string>();
        public bool Quitted;
        readonly TextWriter echo;

        public Host(TextWriter echo = null)
        {
            this.echo = echo;
            Current = this;
            Engine.Reset();
        }

        internal void Write(string line)
        {
            Log.Add(line);
            if (echo != null) echo.WriteLine(line);
        }

        public void LoadScene(string name)
        {
            Engine.LoadScene(name);
            Settle();
        }

        public void Frame() { Engine.Frame(); }

        public void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Engine.Step); i > 0 && !Quitted; i--) Engine.Frame();
        }

        public void Settle()
        {
            for (int i = 0; i < 100 && Engine.Frame(); i++) { }
        }

        public GameObject Find(string nameOrPath)
        {
            if (!nameOrPath.Contains("/")) return GameObject.Find(nameOrPath);
            string[] seg = nameOrPath.Split('/');
            Transform t = Engine.roots.Find(r => r.name == seg[0]);
            for (int i = 1; i < seg.Length && t != null; i++) t = t.FindChild(seg[i]);
            return t != null ? t.go : null;
        }

        static List<T> Handlers<T>(GameObject g)
        {
            List<T> list = new List<T>();
            foreach (Component c in g.comps)
                if (c is T && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) list.Add((T)(object)c);
            return list;
        }

        static List<T> HandlersUp<T>(GameObject g)
        {
            for (Transform t = g.tr; t != null; t = t.p)
            {
                List<T> list = Handlers<T>(t.go);
                if (list.Count > 0) return list;
            }
            return new List<T>();
        }

        /// <summary>
        /// A click reaches only handlers on the named object itself, whatever covers it. Unity
        /// raycasts and bubbles the click up to the nearest parent that has a click handler.
        /// </summary>
        public bool Click(string nameOrPath)
        {
            GameObject g = Find(nameOrPath);
            if (g == null || !g.activeInHierarchy) return false;
            Engine.Starts();
            foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(g))
                Engine.Safe(() => h.OnPointerClick(new PointerEventData(null)));
            Settle();
            return true;
        }

        /// <summary>
        /// This moves the object itself by dy before the handlers run, then sends OnDrag and
        /// OnEndDrag once each with empty data. Unity sends begin, repeated drag and end events
        /// that carry pointer positions.
        /// </summary>
        public bool Drag(string nameOrPath, float dy)
        {
            GameObject g = Find(nameOrPath);
            if (g == null || !g.activeInHierarchy) return false;
            Engine.Starts();
            g.tr.localPosition.y += dy;
            PointerEventData data = new PointerEventData(null);
            foreach (IDragHandler h in HandlersUp<IDragHandler>(g)) Engine.Safe(() => h.OnDrag(data));
            foreach (IEndDragHandler h in HandlersUp<IEndDragHandler>(g)) Engine.Safe(() => h.OnEndDrag(data));
            Settle();
            return true;
        }

        public void Key(KeyCode key)
        {
            Engine.keys.Add(key);
            Settle();
        }

        public string Screen(string nameOrPath = null)
        {
            List<Transform> top = new List<Transform>();
            if (nameOrPath == null) top.AddRange(Engine.roots);
            else
            {
                GameObject g = Find(nameOrPath);
                if (g == null) return null;
                top.Add(g.tr);
            }
            StringBuilder b = new StringBuilder();
            foreach (Transform t in top) Draw(t.go, 0, b);
            return b.ToString();
        }

        static void Draw(GameObject g, int depth, StringBuilder b)
        {
            if (!g.activeInHierarchy) return;
            b.Append(' ', depth * 2).Append(g.name);
            Text text = g.GetComponent<Text>();
            if (text != null && text.text != null) b.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            Image image = g.GetComponent<Image>();
            if (image != null && image.sprite != null) b.Append(" [").Append(image.sprite.name).Append(']');
            b.Append('\n');
            foreach (Transform k in g.tr.kids) Draw(k.go, depth + 1, b);
        }
    }
}
