// Stand-in for the Unity engine: PlayerPrefs, kept in the file UnityHost.PlayerPrefsFile (one "type<TAB>key<TAB>value" line each).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Each SetString and SetInt, and each DeleteKey that removes a key, rewrites the whole file at
    /// once. Unity keeps such changes in memory until Save is called or the application quits.
    /// </summary>
    public sealed class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string loadedFrom;

        static Dictionary<string, object> Prefs
        {
            get
            {
                string file = UnityHost.PlayerPrefsFile;
                if (prefs == null || loadedFrom != file)
                {
                    prefs = new Dictionary<string, object>();
                    loadedFrom = file;
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                        {
                            string[] p = line.Split('\t');
                            if (p.Length != 3) continue;
                            string key = Unescape(p[1]), value = Unescape(p[2]);
                            if (p[0] == "i") prefs[key] = int.Parse(value, CultureInfo.InvariantCulture);
                            else if (p[0] == "f") prefs[key] = float.Parse(value, CultureInfo.InvariantCulture);
                            else prefs[key] = value;
                        }
                    }
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetString(string key, string value) { Prefs[key] = value; Save(); }

        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }

        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in Prefs)
            {
                string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                string value = e.Value is IFormattable ? ((IFormattable)e.Value).ToString(null, CultureInfo.InvariantCulture) : (string)e.Value;
                sb.Append(type).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(loadedFrom));
            Directory.CreateDirectory(dir);
            File.WriteAllText(loadedFrom, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
