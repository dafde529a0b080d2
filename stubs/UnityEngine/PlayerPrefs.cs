// Stand-in for Unity's PlayerPrefs: int, float and string values kept in memory and written to
// Application.persistentDataPath/prefs.json on Save (and by Engine through Flush on quit). Loaded lazily, again when the folder changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store s_Store;
        private static string s_Path;
        private static bool s_Dirty;

        private static Store Data
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "prefs.json");
                if (s_Store == null || s_Path != path)
                {
                    Flush();
                    s_Path = path;
                    s_Dirty = false;
                    s_Store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : null;
                    if (s_Store == null) s_Store = new Store();
                }
                return s_Store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? ""; }

        public static bool HasKey(string key)
        {
            Store d = Data;
            return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key) { Remove(key); }

        public static void DeleteAll()
        {
            Store d = Data;
            d.ints.Clear();
            d.floats.Clear();
            d.strings.Clear();
            s_Dirty = true;
        }

        public static void Save()
        {
            if (Data != null) Write();
        }

        /// <summary>Writes unsaved changes (Engine calls this on quit, as Unity saves on quit).</summary>
        internal static void Flush()
        {
            if (s_Store != null && s_Dirty) Write();
        }

        private static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(s_Path));
            File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
            s_Dirty = false;
        }

        private static void Remove(string key)
        {
            Store d = Data;
            d.ints.Remove(key);
            d.floats.Remove(key);
            d.strings.Remove(key);
            s_Dirty = true;
        }
    }
}
