// Stand-in for Unity's PlayerPrefs: typed values kept in PlayerPrefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };
        static Store store;
        static string storePath;

        // Read on first use, and again whenever persistentDataPath has changed.
        static Store Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (store == null || path != storePath)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) : null;
                    store = store ?? new Store();
                }
                return store;
            }
        }

        public static bool HasKey(string key)
        {
            Store s = Prefs;
            return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Prefs.floats.TryGetValue(key, out float value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Remove(key).ints[key] = value;
            // Every Set writes the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key).floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Remove(key).strings[key] = value;
            Save();
        }

        static Store Remove(string key)
        {
            Store s = Prefs;
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
            return s;
        }

        static void Save()
        {
            File.WriteAllText(storePath, JsonSerializer.Serialize(store, options));
        }

        internal static void Forget()
        {
            store = null;
            storePath = null;
        }
    }
}
