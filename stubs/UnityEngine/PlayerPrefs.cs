// Stand-in for Unity's PlayerPrefs: whole numbers by key, in memory, and kept in a key=value file
// when the host names one with UseFile.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        private static string file;

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0) values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Each SetInt here rewrites the whole file at once, while Unity keeps changes in
            // memory and writes them on quit or on PlayerPrefs.Save.
            Save();
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        private static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }
    }
}
