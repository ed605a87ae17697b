// Part of the UnityEngine stand-in: PlayerPrefs, kept in <player data folder>/PlayerPrefs.json
// (see Application: UNITY_PLAYER_DATA). Each key holds one int, float or string; the file is
// written on every change, so nothing is lost when the player is stopped.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's PlayerPrefs also has DeleteAll, which this stub lacks, so keys here can only be
    /// cleared one at a time through DeleteKey.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Application.playerDataFolder + "/PlayerPrefs.json"; } }

        // Reloads when the data folder changed since the last access (a new player in the same process).
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = new Dictionary<string, object>();
                    loadedFrom = path;
                    if (File.Exists(path))
                    {
                        foreach (var p in JObject.Parse(File.ReadAllText(path)).Properties())
                        {
                            switch (p.Value.Type)
                            {
                                case JTokenType.Integer: values[p.Name] = p.Value.Value<int>(); break;
                                case JTokenType.Float: values[p.Name] = p.Value.Value<float>(); break;
                                case JTokenType.String: values[p.Name] = p.Value.Value<string>(); break;
                            }
                        }
                    }
                }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (gate)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
            }
        }

        static void Set(string key, object value)
        {
            lock (gate) { Values[key] = value; Write(); }
        }

        static void Write()
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, string.Empty); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
        public static bool HasKey(string key) { lock (gate) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) { if (Values.Remove(key)) Write(); } }
        public static void Save() { lock (gate) Write(); }
    }
}
