// Stand-in for UnityEngine's PlayerPrefs (engine not available here): string/int/float values by key, kept in
// the JSON file Engine.PrefsFile names (loaded on first use, written on every change), in memory when unset.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                    values = Load(Engine.PrefsFile);
                return values;
            }
        }

        internal static void Unload()
        {
            values = null;
        }

        // File format: { "key": {"string": "v"} | {"int": 1} | {"float": 1.5} }
        static Dictionary<string, object> Load(string file)
        {
            var d = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return d;
            try
            {
                JsonObject root = JsonNode.Parse(File.ReadAllText(file)).AsObject();
                foreach (var entry in root)
                {
                    JsonObject v = entry.Value.AsObject();
                    if (v.ContainsKey("int"))
                        d[entry.Key] = (int)v["int"];
                    else if (v.ContainsKey("float"))
                        d[entry.Key] = (float)v["float"];
                    else if (v.ContainsKey("string"))
                        d[entry.Key] = (string)v["string"];
                }
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + file + ": " + e.Message);
            }
            return d;
        }

        public static void Save()
        {
            string file = Engine.PrefsFile;
            // With no file set, Save does nothing and the values last only in memory, unlike
            // Unity, which keeps them between runs.
            if (string.IsNullOrEmpty(file))
                return;
            var root = new JsonObject();
            foreach (var entry in Values)
            {
                var v = new JsonObject();
                if (entry.Value is int i)
                    v["int"] = i;
                else if (entry.Value is float f)
                    v["float"] = f;
                else
                    v["string"] = (string)entry.Value;
                root[entry.Key] = v;
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Writes the file on every change, unlike Unity, which writes to disk only on Save or
            // when the application quits.
            Save();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T t ? t : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
