// Stand-in for Unity's Object: name, Unity's null semantics for destroyed objects, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>
        /// Only a GameObject can be copied here, while Unity also instantiates a component (by
        /// cloning its object) or an asset.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");
            GameObject copy = Clone(src);
            copy.name = src.name + "(Clone)";
            Engine.roots.Add(copy.tr);
            Engine.Activate(copy);
            return copy;
        }

        static GameObject Clone(GameObject src)
        {
            GameObject g = new GameObject(src.name, false);
            g.active = src.active;
            RectTransform a = src.tr, b = g.tr;
            b.localPosition = a.localPosition; b.localScale = a.localScale;
            b.sizeDelta = a.sizeDelta; b.anchorMin = a.anchorMin; b.anchorMax = a.anchorMax;
            foreach (Component c in src.comps)
            {
                if (c == a || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                // Field values are copied as they are, so a field that refers to the original's
                // own child still points into the original after cloning. Unity would point it at
                // the matching object in the copy.
                foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(n, f.GetValue(c));
                n.go = g;
                MonoBehaviour m = n as MonoBehaviour;
                if (m != null) m.awoken = m.started = false;
                g.comps.Add(n);
            }
            foreach (Transform k in src.tr.kids)
            {
                GameObject kc = Clone(k.go);
                kc.tr.p = b;
                b.kids.Add(kc.tr);
            }
            return g;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj != null) Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.Now + t)); }
        public static void DestroyImmediate(Object obj) { DestroyNow(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj is Transform) return;
            GameObject g = obj as GameObject;
            Component c = obj as Component;
            if (g != null)
            {
                g.tr.Container().Remove(g.tr);
                MarkDestroyed(g);
            }
            else if (c != null && c.go != null) c.go.comps.Remove(c);
            obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.comps) c.destroyed = true;
            foreach (Transform k in g.tr.kids) MarkDestroyed(k.go);
        }
    }
}
