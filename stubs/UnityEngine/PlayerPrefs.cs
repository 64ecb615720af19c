// Stand-in for Unity's engine (UnityEngine.PlayerPrefs): saved numbers and strings, kept in memory and written through
// to the file named by the environment variable PLAYERPREFS_PATH (default: playerprefs.txt in the current folder),
// read on first use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;

        static Dictionary<string, object> Values => s_values ??= Read();

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != "" ? p : "playerprefs.txt";

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int n ? n : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));

        // Stand-in only: forget what is in memory, so that the next use reads the file again.
        public static void Reload() => s_values = null;

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        // The file holds one JSON object: numbers are ints, strings are strings.
        static Dictionary<string, object> Read()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return values;
            foreach (KeyValuePair<string, JsonElement> kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                values[kv.Key] = kv.Value.ValueKind == JsonValueKind.Number ? kv.Value.GetInt32() : kv.Value.GetString();
            return values;
        }
    }
}
