// A stand-in for the Unity engine, not the engine: PlayerPrefs kept in a JSON file outside the
// repository, or in the file that the environment variable PLAYERPREFS_PATH names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedFrom;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                if (!string.IsNullOrEmpty(path))
                    return path;
                string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                return Path.Combine(home, "unity-stand-in", "playerprefs.json");
            }
        }

        static Store Current
        {
            get
            {
                string path = FilePath;
                if (store == null || path != loadedFrom)
                {
                    loadedFrom = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        static void Save()
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(loadedFrom));
            Directory.CreateDirectory(directory);
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key)
        {
            return Current.Ints.TryGetValue(key, out int value) ? value : 0;
        }

        /// <summary>
        /// Each setter rewrites the whole file at once, where Unity holds changes in memory until
        /// PlayerPrefs.Save or application quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Current.Ints[key] = value;
            Save();
        }

        public static string GetString(string key)
        {
            return Current.Strings.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Current.Strings[key] = value;
            Save();
        }
    }
}
