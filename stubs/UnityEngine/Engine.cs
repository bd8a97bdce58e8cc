// Stand-in for Unity's player loop: scene state, life cycle calls, Invoke and coroutine scheduling, the log.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; }

        /// <summary>
        /// Time advances only with frames, by a fixed 0.05 s each, so Now is frames × 0.05 and 20
        /// frames make one second. Unity instead uses the real, varying frame time.
        /// </summary>
        internal const float Step = 0.05f;
        internal static List<Transform> roots;
        internal static string sceneName, pendingLevel;
        internal static int frames;
        internal static HashSet<KeyCode> keys;
        internal static List<KeyValuePair<Object, double>> destroys;
        internal static List<Invocation> invokes;
        internal static List<Coroutine> coroutines;
        internal static System.Random rng;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        static Engine() { Reset(); }

        internal static void Reset()
        {
            roots = new List<Transform>();
            sceneName = ""; pendingLevel = null; frames = 0;
            keys = new HashSet<KeyCode>();
            destroys = new List<KeyValuePair<Object, double>>();
            invokes = new List<Invocation>();
            coroutines = new List<Coroutine>();
            // The generator is reseeded with 1 on every reset, so the same sequence repeats run
            // after run.
            rng = new System.Random(1);
            PlayerPrefs.Reset();
            Resources.Reset();
        }

        internal static double Now { get { return frames * (double)Step; } }
        static bool Due(double t) { return t <= Now + 1e-6; }

        internal static void Log(string line)
        {
            if (Host.Current != null) Host.Current.Write(line);
            else Console.WriteLine(line);
        }

        internal static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Log("error: " + e.GetType().Name + ": " + e.Message + " at " + Where(e));
            }
        }

        static string Where(Exception e)
        {
            MethodBase m = e.TargetSite;
            foreach (StackFrame f in new StackTrace(e).GetFrames())
            {
                MethodBase x = f.GetMethod();
                string an = x == null || x.DeclaringType == null ? "System" : x.DeclaringType.Assembly.GetName().Name;
                if (an != "UnityEngine" && !an.StartsWith("System") && !an.StartsWith("Microsoft") && an != "mscorlib") { m = x; break; }
            }
            if (m == null || m.DeclaringType == null) return "?";
            Type t = m.DeclaringType;
            string mn = Inner(m.Name);
            while (t.Name.StartsWith("<") && t.DeclaringType != null) { if (mn == m.Name) mn = Inner(t.Name); t = t.DeclaringType; }
            return t.Name + "." + mn;
        }

        static string Inner(string n)
        {
            int i = n.IndexOf('>');
            return n.StartsWith("<") && i > 1 ? n.Substring(1, i - 1) : n;
        }

        // Methods of that name declared anywhere below MonoBehaviour, most derived first, 0 or 1 parameters.
        internal static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] r;
            if (byName.TryGetValue(name, out r)) return r;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && m.GetBaseDefinition() == m)
                        list.Add(m);
            return byName[name] = list.ToArray();
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            foreach (MethodInfo m in Methods(b.GetType(), name))
                if (m.GetParameters().Length == 0) { Safe(() => m.Invoke(b, null)); return; }
        }

        internal static void InitStrings(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
        }

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform r in roots) Collect(r.go, list);
            return list;
        }

        internal static void Collect(GameObject g, List<GameObject> list)
        {
            if (!g.activeInHierarchy) return;
            list.Add(g);
            foreach (Transform k in g.tr.kids) Collect(k.go, list);
        }

        static List<MonoBehaviour> Behaviours(List<GameObject> objs)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in objs)
                foreach (Component c in g.comps)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        // Awake, depth first, for behaviours of objects that are now active in the hierarchy.
        internal static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.comps.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken && !b.destroyed && g.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
            }
            foreach (Transform k in g.tr.kids.ToArray()) Activate(k.go);
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

        internal static bool LoadScene(string name)
        {
            List<GameObject> loaded = Outline.LoadScene(name);
            if (loaded == null) { Log("error: Scene '" + name + "' couldn't be loaded"); return false; }
            // Every root of the old scene is destroyed, so nothing survives the load the way an
            // object kept by DontDestroyOnLoad would in Unity.
            foreach (Transform r in roots.ToArray()) Object.DestroyNow(r.go);
            invokes.Clear(); coroutines.Clear(); destroys.Clear();
            sceneName = name;
            foreach (GameObject g in loaded) roots.Add(g.tr);
            Log("scene: " + name);
            foreach (GameObject g in loaded) Activate(g);
            return true;
        }

        // Start for the behaviours not yet started; the input of a frame is handled after them.
        internal static void Starts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> todo = Behaviours(ActiveObjects()).FindAll(b => !b.started && Live(b));
                if (todo.Count == 0) break;
                foreach (MonoBehaviour b in todo)
                    if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            }
        }

        // One frame; true when it ended with a scene load.
        internal static bool Frame()
        {
            Starts();
            foreach (MonoBehaviour b in Behaviours(ActiveObjects()))
                if (b.started && Live(b)) Call(b, "Update");

            frames++;
            foreach (Invocation i in invokes.Where(x => Due(x.due)).OrderBy(x => x.due).ToList())
            {
                invokes.Remove(i);
                if (i.owner.destroyed) continue;
                MethodInfo m = Array.Find(Methods(i.owner.GetType(), i.method), x => x.GetParameters().Length == 0);
                if (m == null) Log("error: Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Safe(() => m.Invoke(i.owner, null));
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c) || !Due(c.wake)) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) coroutines.Remove(c);
                else c.Step();
            }

            foreach (KeyValuePair<Object, double> d in destroys.FindAll(x => Due(x.Value)))
            {
                destroys.Remove(d);
                Object.DestroyNow(d.Key);
            }
            keys.Clear();
            string level = pendingLevel;
            pendingLevel = null;
            return level != null && LoadScene(level);
        }
    }
}
