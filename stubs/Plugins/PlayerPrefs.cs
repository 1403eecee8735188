// Stand-in for the PreviewLabs.PlayerPrefs plug-in: a working replacement that keeps each value in a
// text file, PlayerPrefs.txt, in Application.persistentDataPath, one "key<TAB>value" a line.
using System;
using System.Collections.Generic;
using System.IO;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string loadedPath;
        static DateTime loadedStamp;

        static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerPrefs.txt"); } }

        /// <summary>Reads the file again when the folder changed or the file was written by another run.</summary>
        static void Load()
        {
            string path = FilePath;
            DateTime stamp = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
            if (path == loadedPath && stamp == loadedStamp) return;
            values.Clear();
            if (stamp != DateTime.MinValue)
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
            loadedPath = path;
            loadedStamp = stamp;
        }

        /// <summary>
        /// Each value written saves the whole file at once through Flush, whereas the PreviewLabs
        /// plug-in keeps changes in memory until Flush is called.
        /// </summary>
        static void Set(string key, string value)
        {
            Load();
            values[key] = value;
            Flush();
        }

        public static bool GetBool(string key) { return GetBool(key, false); }

        public static bool GetBool(string key, bool defaultValue)
        {
            Load();
            string value;
            return values.TryGetValue(key, out value) ? bool.Parse(value) : defaultValue;
        }

        public static void SetBool(string key, bool value) { Set(key, value.ToString()); }

        public static int GetInt(string key, int defaultValue)
        {
            Load();
            string value;
            return values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        /// <summary>Writes every value to the file.</summary>
        public static void Flush()
        {
            Load();
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
            loadedStamp = File.GetLastWriteTimeUtc(FilePath);
        }
    }
}
