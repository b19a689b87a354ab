// Stand-in for Unity's UnityEngine.Resources: a prefab comes from the scene table (stubs/Scenes),
// a text file from the game's Resources folder (001_TankIO/Resources, copied to the output), and
// art loaded as a folder is a set of blank placeholders named as the table lists them.
using System;
using System.Collections.Generic;
using System.IO;
using Scenes;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();

        internal static void ResetState()
        {
            texts.Clear();
        }

        public static Object Load(string path)
        {
            GameObject prefab = SceneTable.Prefab(path);
            if (prefab != null)
            {
                return prefab;
            }
            TextAsset text;
            if (!texts.TryGetValue(path, out text))
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
                if (files.Length == 0)
                {
                    return null;
                }
                text = new TextAsset(Path.GetFileName(path), File.ReadAllText(files[0]));
                texts[path] = text;
            }
            return text;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> items = new List<T>();
            foreach (string name in SceneTable.Folder(path))
            {
                T item = (T)Activator.CreateInstance(typeof(T), true);
                item.name = name;
                items.Add(item);
            }
            return items.ToArray();
        }
    }
}
