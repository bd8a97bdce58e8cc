// Stand-in for Unity's Resources and Sprite: assets read from the Resources folder beside the game's assembly.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect;
    }

    public static class Resources
    {
        static readonly string[] exts = { ".prefab", ".png", ".wav", ".controller" };
        static readonly Type[] kinds = { typeof(GameObject), typeof(Sprite), typeof(AudioClip), typeof(RuntimeAnimatorController) };
        static Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Reset() { cache = new Dictionary<string, Object>(); }
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return list.ToArray();
            List<string> files = new List<string>(Directory.GetFiles(dir));
            files.Sort((a, b) => string.CompareOrdinal(Path.GetFileNameWithoutExtension(a), Path.GetFileNameWithoutExtension(b)));
            foreach (string f in files)
            {
                int k = Array.IndexOf(exts, Path.GetExtension(f));
                if (k >= 0 && typeof(T).IsAssignableFrom(kinds[k])) list.Add((T)LoadFile(f, k));
            }
            return list.ToArray();
        }

        internal static Object Load(string path, Type type)
        {
            for (int k = 0; k < exts.Length; k++)
            {
                string f = Path.Combine(Root, path + exts[k]);
                if (type.IsAssignableFrom(kinds[k]) && File.Exists(f)) return LoadFile(f, k);
            }
            return null;
        }

        static Object LoadFile(string file, int kind)
        {
            Object o;
            if (cache.TryGetValue(file, out o)) return o;
            // Sprites get only the PNG size as rect; clips and controllers are empty objects with
            // a name, where Unity loads the asset's data.
            if (kind == 0) o = Outline.LoadPrefab(file);
            else if (kind == 1) o = new Sprite { rect = PngRect(file) };
            else if (kind == 2) o = new AudioClip();
            else o = new RuntimeAnimatorController();
            if (kind != 0) o.name = Path.GetFileNameWithoutExtension(file);
            return cache[file] = o;
        }

        static Rect PngRect(string file)
        {
            byte[] h = new byte[24];
            using (FileStream s = File.OpenRead(file))
                if (s.Read(h, 0, 24) < 24) return new Rect();
            return new Rect(0, 0, h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23]);
        }
    }
}
