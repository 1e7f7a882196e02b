// Stand-in for Unity's PlayerPrefs: typed values in memory, written to FilePath (when the host names one) as "type<TAB>key<TAB>value" lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static string FilePath;

        public static bool HasKey(string key)
        {
            return s_Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_Values[key] = value;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            s_Values[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            s_Values[key] = value ?? "";
        }

        public static void DeleteAll()
        {
            s_Values.Clear();
        }

        /// <summary>
        /// Nothing reaches disk unless Save is called while FilePath is set. Unity also writes its
        /// preferences on its own when the application quits, and it stores them in a place chosen
        /// by the platform, not in a named text file.
        /// </summary>
        public static void Save()
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                return;
            }
            List<string> keys = new List<string>(s_Values.Keys);
            keys.Sort(StringComparer.Ordinal);
            StringBuilder sb = new StringBuilder();
            foreach (string key in keys)
            {
                object v = s_Values[key];
                string type, text;
                if (v is int i)
                {
                    type = "int";
                    text = i.ToString(CultureInfo.InvariantCulture);
                }
                else if (v is float f)
                {
                    type = "float";
                    text = f.ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    type = "string";
                    text = Escape((string)v);
                }
                sb.Append(type).Append('\t').Append(Escape(key)).Append('\t').Append(text).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        public static void Load()
        {
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
            {
                return;
            }
            s_Values.Clear();
            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                switch (parts[0])
                {
                    case "int":
                        if (int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
                        {
                            s_Values[key] = i;
                        }
                        break;
                    case "float":
                        if (float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
                        {
                            s_Values[key] = f;
                        }
                        break;
                    case "string":
                        s_Values[key] = Unescape(parts[2]);
                        break;
                }
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 == s.Length)
                {
                    sb.Append(c);
                    continue;
                }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return sb.ToString();
        }
    }
}
