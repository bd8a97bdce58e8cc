// Stand-in for Unity's Transform and RectTransform: hierarchy, sibling order and local values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return p; } }
        public int childCount { get { return kids.Count; } }
        public Transform GetChild(int index) { return kids[index]; }

        public Transform FindChild(string name)
        {
            foreach (Transform k in kids)
                if (k.name == name) return k;
            return null;
        }

        internal List<Transform> Container() { return p != null ? p.kids : Engine.roots; }

        /// <summary>
        /// Local position and scale are kept as they are; Unity's one-argument SetParent keeps the
        /// world position instead and changes the local values.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Container().Remove(this);
            p = parent;
            go.template = false;
            Container().Add(this);
            Engine.Activate(go);
        }

        public int GetSiblingIndex() { return Container().IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = Container();
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
