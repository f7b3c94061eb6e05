// Stand-in for Unity's Resources and TextAsset: host-registered prefabs, else text files under Resources/.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // A registered prefab (built once), else Resources/<path>.json or .txt beside the program, else null.
        public static Object Load(string path)
        {
            GameObject prefab = Host.Prefab(path);
            if (prefab != null)
            {
                return prefab;
            }
            foreach (string extension in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;

        internal TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }
}
