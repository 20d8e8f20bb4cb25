// Stand-in for UnityEngine.PlayerPrefs (Unity engine): int and float preferences kept in memory and
// written as JSON to "PlayerPrefs.json" beside the program on Save() and when the application quits; read
// from that file on first use. A key holds one kind of value; reading it as another kind gives the default.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> Int = new Dictionary<string, int>();
            public Dictionary<string, float> Float = new Dictionary<string, float>();
        }

        private static Store s_Store;

        private static string FilePath => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        private static Store Data
        {
            get
            {
                if (s_Store == null)
                {
                    s_Store = ReadFile() ?? new Store();
                }
                return s_Store;
            }
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.Int[key] = value;
        }

        /// <summary>
        /// Unity also has GetInt(key, defaultValue); here an absent key, or one holding a float,
        /// always gives 0.
        /// </summary>
        public static int GetInt(string key)
        {
            return Data.Int.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Data.Float[key] = value;
        }

        public static float GetFloat(string key)
        {
            return Data.Float.TryGetValue(key, out float value) ? value : 0f;
        }

        public static bool HasKey(string key)
        {
            return Data.Int.ContainsKey(key) || Data.Float.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Remove(key);
        }

        public static void DeleteAll()
        {
            s_Store = new Store();
        }

        public static void Save()
        {
            if (s_Store == null)
            {
                return;
            }
            try
            {
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_Store, Formatting.Indented));
            }
            catch (IOException e)
            {
                Debug.LogException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                Debug.LogException(e);
            }
        }

        private static void Remove(string key)
        {
            Data.Int.Remove(key);
            Data.Float.Remove(key);
        }

        private static Store ReadFile()
        {
            if (!File.Exists(FilePath))
            {
                return null;
            }
            try
            {
                Store store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath));
                if (store != null)
                {
                    store.Int = store.Int ?? new Dictionary<string, int>();
                    store.Float = store.Float ?? new Dictionary<string, float>();
                }
                return store;
            }
            catch (JsonException e)
            {
                Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message);
                return null;
            }
        }
    }
}
