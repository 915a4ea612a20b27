// Stand-in for UnityEngine.Resources (Unity 4.6). Assets come from the folder Player.ResourcesPath (the copied
// src/Resources) or, for prefabs, from the builders the host registered with Player.RegisterPrefab:
//   Load(path, typeof(TextAsset))  <path>.xml, <path>.txt or <path>.bytes
//   Load<Sprite>(path)             <path>.png (any placeholder image; nothing is drawn), named after the file
//   Load<Transform>(path) etc.     the registered prefab's component of that type (the GameObject for GameObject)
//   LoadAll<Sprite>(path)          an atlas: the folder <path>/ holding numbered images 0.png, 1.png, 2.png ...,
//                                  returned in number order; sprite n is named by line n (0-based) of the optional
//                                  <path>/names.txt, else after its file ("0", "1", ...)
// Missing assets give null (LoadAll: an empty array). The same file always gives the same object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();  // by file

        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab = Player.Prefab(path);
            if (prefab is not null)
                return systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object) ? prefab : prefab.GetComponent(systemTypeInstance);
            string file = Path.Combine(Player.ResourcesPath, path);
            if (systemTypeInstance == typeof(TextAsset))
                foreach (string extension in new[] { ".xml", ".txt", ".bytes" })
                    if (File.Exists(file + extension))
                        return Loaded(file + extension, () => new TextAsset(File.ReadAllText(file + extension)) { name = Path.GetFileName(path) });
            if (systemTypeInstance == typeof(Sprite) && File.Exists(file + ".png"))
                return Loaded(file + ".png", () => new Sprite { name = Path.GetFileName(path) });
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Player.ResourcesPath, path), namesFile = Path.Combine(folder, "names.txt");
            if (typeof(T) != typeof(Sprite) || !Directory.Exists(folder)) return new T[0];
            string[] names = File.Exists(namesFile) ? File.ReadAllLines(namesFile) : new string[0];
            var sprites = new SortedDictionary<int, T>();
            foreach (string file in Directory.GetFiles(folder, "*.png"))
            {
                int n;
                if (!int.TryParse(Path.GetFileNameWithoutExtension(file), out n)) continue;
                string name = n < names.Length && names[n].Trim() != "" ? names[n].Trim() : n.ToString();
                sprites[n] = (T)Loaded(file, () => new Sprite { name = name });
            }
            return sprites.Values.ToArray();
        }

        static Object Loaded(string file, Func<Object> load)
        {
            Object asset;
            if (!loaded.TryGetValue(file, out asset)) loaded[file] = asset = load();
            return asset;
        }
    }
}
