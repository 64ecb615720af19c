// Stand-in for Unity's engine (UnityEngine.Resources, TextAsset): text assets are read from the folder Resources beside
// the running program (a copy of src/Assets/Resources); the art is missing, so anything else is a blank placeholder of
// the kind asked for (a GameObject prefab that Instantiate copies, a Sprite, a Texture, a sound...). Loads are cached.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();

        // A sprite sheet's placeholder holds this many sprites.
        const int SHEET = 16;

        public static Object Load(string path) => Load(path, TextFile(path) != null ? typeof(TextAsset) : typeof(GameObject));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static T[] LoadAll<T>(string path) where T : Object
        {
            T[] all = new T[SHEET];
            for (int i = 0; i < SHEET; i++) all[i] = (T)Load(path + "_" + i, typeof(T));
            return all;
        }

        static Object Load(string path, Type type)
        {
            if (s_cache.TryGetValue((path, type), out Object obj)) return obj;
            if (type == typeof(TextAsset)) obj = new TextAsset { text = TextFile(path) is string file ? File.ReadAllText(file) : "" };
            else if (type == typeof(GameObject)) obj = new GameObject(Path.GetFileName(path), true);
            else obj = (Object)Activator.CreateInstance(type, true);
            obj.name = Path.GetFileName(path);
            return s_cache[(path, type)] = obj;
        }

        static string TextFile(string path)
        {
            foreach (string ext in new[] { ".xml", ".txt", ".json" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return file;
            }
            return null;
        }

        internal static void Reset() => s_cache.Clear();
    }
}
