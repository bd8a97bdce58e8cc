// Stand-in for Unity's scene and prefab files: the outline loader.
// Format: one object a line, two spaces of indent per level (children under their parent); '#' lines and
// blank lines are ignored. First token = object name; each further token is a component class name (engine's
// or game's; RectTransform and Transform are ignored) or a setting: size=W,H (sizeDelta), pos=X,Y (localPosition),
// active=false, or Class.field=value for a public field of that component on this object. Values: int,
// float, bool, string as is; GameObject = path from a root of the same file ("Root/Child/..."); a
// component = that path, then GetComponent of the field's type; another asset (AudioClip) = its Resources path, e.g.
// AudioSource.clip=sound/NAME; arrays = comma-separated elements. References resolve after the whole file is read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class Outline
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>
        /// Scenes are read from text files named NAME.scene in a Scenes folder beside the program,
        /// not from a built scene list. A missing file gives null, and Engine.LoadScene then logs
        /// an error and keeps the current scene.
        /// </summary>
        internal static List<GameObject> LoadScene(string name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".scene");
            return File.Exists(file) ? Load(file) : null;
        }

        internal static GameObject LoadPrefab(string file)
        {
            GameObject g = Load(file)[0];
            g.template = true;
            g.name = Path.GetFileNameWithoutExtension(file);
            return g;
        }

        static Exception Bad(string where, string what) { return new InvalidDataException(where + ": " + what); }

        static List<GameObject> Load(string file)
        {
            string rel = Path.GetRelativePath(AppContext.BaseDirectory, file);
            List<GameObject> roots = new List<GameObject>();
            List<GameObject> stack = new List<GameObject>();
            List<Action> refs = new List<Action>();
            string[] lines = File.ReadAllLines(file);
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n], at = rel + ":" + (n + 1);
                string body = line.TrimStart(' ');
                if (body.Trim() == "" || body.StartsWith("#")) continue;
                int depth = (line.Length - body.Length) / 2;
                if ((line.Length - body.Length) % 2 != 0 || depth > stack.Count) throw Bad(at, "bad indent");
                string[] tok = body.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                GameObject g = new GameObject(tok[0], false);
                stack.RemoveRange(depth, stack.Count - depth);
                if (depth == 0) roots.Add(g);
                else { g.tr.p = stack[depth - 1].tr; g.tr.p.kids.Add(g.tr); }
                stack.Add(g);
                for (int i = 1; i < tok.Length; i++)
                {
                    int eq = tok[i].IndexOf('=');
                    if (eq < 0) { AddComponent(g, tok[i], at); continue; }
                    string key = tok[i].Substring(0, eq), val = tok[i].Substring(eq + 1);
                    if (key == "size") g.tr.sizeDelta = Vec(val, at);
                    else if (key == "pos") g.tr.localPosition = Vec(val, at);
                    else if (key == "active") g.active = (bool)Parse(typeof(bool), val, at);
                    else SetField(g, key, val, at, roots, refs);
                }
            }
            foreach (Action a in refs) a();
            return roots;
        }

        static void AddComponent(GameObject g, string cls, string at)
        {
            // Outline.AddComponent skips any Transform or RectTransform entry, so each object
            // keeps the single RectTransform it was created with.
            if (cls == "RectTransform" || cls == "Transform") return;
            Component c = (Component)Activator.CreateInstance(Find(cls, at));
            c.go = g;
            Engine.InitStrings(c);
            g.comps.Add(c);
        }

        static Type Find(string cls, string at)
        {
            Type t;
            if (types.TryGetValue(cls, out t)) return t;
            for (int pass = 0; pass < 2 && t == null; pass++)
            {
                if (pass == 1)
                    foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                        try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                    foreach (Type x in all)
                        if (x != null && x.Name == cls && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract) { t = x; break; }
                    if (t != null) break;
                }
            }
            if (t == null) throw Bad(at, "unknown component class " + cls);
            return types[cls] = t;
        }

        static void SetField(GameObject g, string key, string val, string at, List<GameObject> roots, List<Action> refs)
        {
            int dot = key.IndexOf('.');
            Component c = dot < 0 ? null : g.comps.Find(x => x.GetType().Name == key.Substring(0, dot));
            FieldInfo f = c == null ? null : c.GetType().GetField(key.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public);
            if (f == null) throw Bad(at, "unknown setting " + key);
            Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft;
            if (typeof(GameObject).IsAssignableFrom(et) || typeof(Component).IsAssignableFrom(et))
            {
                refs.Add(() => f.SetValue(c, Parse(ft, val, at, roots)));
                return;
            }
            f.SetValue(c, Parse(ft, val, at));
        }

        static object Parse(Type t, string val, string at, List<GameObject> roots = null)
        {
            if (t.IsArray)
            {
                string[] parts = val == "" ? new string[0] : val.Split(',');
                Array arr = Array.CreateInstance(t.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) arr.SetValue(Parse(t.GetElementType(), parts[i], at, roots), i);
                return arr;
            }
            if (t == typeof(string)) return val;
            if (typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t))
            {
                string[] seg = val.Split('/');
                GameObject o = roots.Find(r => r.name == seg[0]);
                for (int i = 1; i < seg.Length && o != null; i++)
                {
                    Transform k = o.tr.FindChild(seg[i]);
                    o = k != null ? k.go : null;
                }
                if (o == null) throw Bad(at, "no object " + val);
                if (t == typeof(GameObject)) return o;
                Component c = o.comps.Find(x => t.IsInstanceOfType(x));
                if (c == null) throw Bad(at, "no " + t.Name + " on " + val);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                Object asset = Resources.Load(val, t);
                if (asset == null) throw Bad(at, "no " + t.Name + " " + val);
                return asset;
            }
            try { return Convert.ChangeType(val, t, CultureInfo.InvariantCulture); }
            catch (Exception) { throw Bad(at, "bad " + t.Name + " value " + val); }
        }

        static Vector2 Vec(string val, string at)
        {
            float[] v = (float[])Parse(typeof(float[]), val, at);
            if (v.Length != 2) throw Bad(at, "bad pair " + val);
            return new Vector2(v[0], v[1]);
        }
    }
}
