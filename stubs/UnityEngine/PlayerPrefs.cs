// Stand-in for Unity's API (PlayerPrefs): written for this project; kept in a file in persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loads prefs lazily from a tab-separated file of type tag, escaped key and escaped value, and
    /// writes the whole file again on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static CultureInfo Inv => CultureInfo.InvariantCulture;

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        data[k] = p[0] == "i" ? int.Parse(v, Inv) : p[0] == "f" ? float.Parse(v, Inv) : (object)v;
                    }
                return data;
            }
        }

        internal static void Reload() => data = null;

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        /// <summary>
        /// Each setter saves at once, whereas Unity writes prefs only on Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value) { Data[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Data[key] = value; Save(); }
        public static void SetString(string key, string value) { Data[key] = value ?? ""; Save(); }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Data)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                sb.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t')
                  .Append(Uri.EscapeDataString(Convert.ToString(kv.Value, Inv))).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }
    }
}
