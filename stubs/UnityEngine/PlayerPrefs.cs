// Stand-in for the game engine's PlayerPrefs: ints, floats and strings by key, kept in a file.
// The file is named by the PLAYERPREFS_FILE environment variable, else PlayerPrefs.json in the
// user's local application data folder. Values set since the last Save are held in memory until
// Save writes them; every read of a saved value comes from the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Unsaved changes: "i:", "f:" or "s:" and the value, or null for a deleted key.
        private static readonly Dictionary<string, string> pending = new Dictionary<string, string>();

        private static string path
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (string.IsNullOrEmpty(file))
                    file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "PlayerPrefs.json");
                return file;
            }
        }

        private static Dictionary<string, string> readFile()
        {
            string file = path;
            if (!File.Exists(file))
                return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) ?? new Dictionary<string, string>();
        }

        private static string read(string key)
        {
            string value;
            if (pending.TryGetValue(key, out value))
                return value;
            return readFile().TryGetValue(key, out value) ? value : null;
        }

        public static bool HasKey(string key) { return read(key) != null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = read(key);
            return value != null && value.StartsWith("i:") ? int.Parse(value.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = read(key);
            return value != null && value.StartsWith("f:") ? float.Parse(value.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value = read(key);
            return value != null && value.StartsWith("s:") ? value.Substring(2) : defaultValue;
        }

        public static void SetInt(string key, int value) { pending[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }

        public static void SetFloat(string key, float value) { pending[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }

        public static void SetString(string key, string value) { pending[key] = "s:" + value; }

        public static void DeleteKey(string key) { pending[key] = null; }

        /// <summary>
        /// Writes the unsaved changes into the file.
        /// </summary>
        public static void Save()
        {
            var saved = readFile();
            foreach (var change in pending)
            {
                if (change.Value == null)
                    saved.Remove(change.Key);
                else
                    saved[change.Key] = change.Value;
            }
            string file = path;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(saved));
            pending.Clear();
        }
    }
}
