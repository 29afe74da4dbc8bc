// Stand-in for UnityEngine.PlayerPrefs: ints, floats and strings kept in memory; when the host names a file in FilePath
// they are loaded from it (if it exists) and Save() writes them there as JSON.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Stored
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { WriteIndented = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
        static Stored prefs = new Stored();
        static string path;

        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                if (path != null && File.Exists(path)) prefs = JsonSerializer.Deserialize<Stored>(File.ReadAllText(path), json) ?? new Stored();
            }
        }

        // A key holds one value; reading it as another type gives the default, as in Unity.
        public static int GetInt(string key, int defaultValue = 0) => prefs.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { DeleteKey(key); prefs.ints[key] = value; }
        public static void SetFloat(string key, float value) { DeleteKey(key); prefs.floats[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); prefs.strings[key] = value; }
        public static bool HasKey(string key) => prefs.ints.ContainsKey(key) || prefs.floats.ContainsKey(key) || prefs.strings.ContainsKey(key);
        public static void DeleteKey(string key) { prefs.ints.Remove(key); prefs.floats.Remove(key); prefs.strings.Remove(key); }
        public static void DeleteAll() => prefs = new Stored();
        public static void Save()
        {
            if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(prefs, json));
        }

        internal static void ResetState() { prefs = new Stored(); path = null; }
    }
}
