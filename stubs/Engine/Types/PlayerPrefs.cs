// Stand-in for UnityEngine.PlayerPrefs (Unity engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Saved settings, kept in memory and written to PlayerPrefs.json in Application.persistentDataPath
    /// on every change, so that they last between runs. The file is read on first use (and again if
    /// the data folder changes). Each key holds one int, float or string.
    /// </summary>
    public sealed class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.json";

        private static readonly object s_Lock = new object();
        private static Dictionary<string, object> s_Values;
        private static string s_LoadedFrom;

        /// <summary>
        /// Unity keeps these settings in a per-platform store such as the Windows registry, not in
        /// a file under persistentDataPath; here the file follows that folder, so a different
        /// folder means a different set of settings.
        /// </summary>
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        // Must be called holding s_Lock.
        private static Dictionary<string, object> Values()
        {
            string path = FilePath;
            if (s_Values == null || s_LoadedFrom != path)
            {
                s_Values = Load(path);
                s_LoadedFrom = path;
            }
            return s_Values;
        }

        private static Dictionary<string, object> Load(string path)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(path)) return values;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path, Encoding.UTF8)))
                {
                    foreach (JsonProperty entry in doc.RootElement.EnumerateObject())
                    {
                        JsonElement e = entry.Value;
                        string type = e.GetProperty("type").GetString();
                        JsonElement v = e.GetProperty("value");
                        switch (type)
                        {
                            case "int": values[entry.Name] = v.GetInt32(); break;
                            case "float": values[entry.Name] = v.GetSingle(); break;
                            case "string": values[entry.Name] = v.GetString() ?? ""; break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("PlayerPrefs: could not read " + path + ": " + e.Message);
                values.Clear();
            }
            return values;
        }

        // Must be called holding s_Lock.
        private static void Write()
        {
            string path = FilePath;
            MemoryStream buffer = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(buffer, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                w.WriteStartObject();
                List<string> keys = new List<string>(s_Values.Keys);
                keys.Sort(StringComparer.Ordinal);
                foreach (string key in keys)
                {
                    object value = s_Values[key];
                    w.WriteStartObject(key);
                    if (value is int)
                    {
                        w.WriteString("type", "int");
                        w.WriteNumber("value", (int)value);
                    }
                    else if (value is float)
                    {
                        float f = (float)value;
                        w.WriteString("type", "float");
                        if (float.IsNaN(f) || float.IsInfinity(f)) w.WriteNumber("value", 0);
                        else w.WriteNumber("value", f);
                    }
                    else
                    {
                        w.WriteString("type", "string");
                        w.WriteString("value", (string)value);
                    }
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            string temp = path + ".tmp";
            File.WriteAllBytes(temp, buffer.ToArray());
            File.Move(temp, path, true);
        }

        private static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException("key");
            lock (s_Lock)
            {
                Values()[key] = value;
                Write();
            }
        }

        private static bool TryGet(string key, out object value)
        {
            value = null;
            if (key == null) return false;
            lock (s_Lock) return Values().TryGetValue(key, out value);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            if (TryGet(key, out v) && v is int) return (int)v;
            return defaultValue;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            if (TryGet(key, out v) && v is float) return (float)v;
            return defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            if (TryGet(key, out v) && v is string) return (string)v;
            return defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static bool HasKey(string key)
        {
            object v;
            return TryGet(key, out v);
        }

        public static void DeleteKey(string key)
        {
            if (key == null) return;
            lock (s_Lock)
            {
                if (Values().Remove(key)) Write();
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Values().Clear();
                Write();
            }
        }

        /// <summary>Writes the settings to the file (they are already written on every change).</summary>
        public static void Save()
        {
            lock (s_Lock)
            {
                Values();
                Write();
            }
        }
    }
}
