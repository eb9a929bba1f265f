// Stand-in for Unity's PlayerPrefs (Unity is not available here): values live in a plain text file, so they outlive a run.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps ints and floats in a dictionary that is read from a tab-separated text file on first
    /// access and written back whole after every change, unlike Unity, which keeps its own store.
    /// </summary>
    public static class PlayerPrefs
    {
        // One line a key: key \t type (int or float) \t value, invariant culture.
        public static string FilePath = "PlayerPrefs.txt";

        private static Dictionary<string, object> s_Values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null) Load();
                return s_Values;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once, unlike Unity, which writes to disk on Save or
        /// when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Save(); }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values)
            {
                string type, text;
                if (pair.Value is int i) { type = "int"; text = i.ToString(CultureInfo.InvariantCulture); }
                else { type = "float"; text = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture); }
                sb.Append(pair.Key).Append('\t').Append(type).Append('\t').Append(text).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        // A "restart": drops the values held in memory; the next access reads the file again.
        public static void ResetCache() { s_Values = null; }

        private static void Load()
        {
            s_Values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = parts[0];
                switch (parts[1])
                {
                    case "int":
                        if (int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) s_Values[key] = i;
                        break;
                    case "float":
                        if (float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) s_Values[key] = f;
                        break;
                }
            }
        }
    }
}
