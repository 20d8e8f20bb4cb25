/*
 * Wraps Unity PlayerPrefs so each setting is stored under a fixed game prefix joined to a
 * GamePrefTypes name, keeping this game's keys apart in the shared store. When a key is absent,
 * reads return a fallback: false, 0f or the caller's default. Booleans are stored as the ints 1
 * and 0. Clear removes the key of every enum value.
 */
using UnityEngine;

namespace BeldeRen
{
    public static class GamePrefs
    {
        /// <summary>
        /// Prefix placed in front of every enum name to form the stored key.
        /// </summary>
        private static string GAME_NAME
        {
            get { return "DRAGON_IS_DEAD_"; }
        }

        public static bool HasKey(GamePrefTypes type)
        {
            // For example, GamePrefTypes.EARLY_ACCESS_ENTER_NOTICE is stored under the prefix
            // followed by "EARLY_ACCESS_ENTER_NOTICE".
            string key = GAME_NAME + type.ToString();
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            if (PlayerPrefs.HasKey(key))
            {
                return true;
            }

            return false;
        }

        public static bool GetBool(GamePrefTypes type)
        {
            string key = GAME_NAME + type.ToString();
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            if (PlayerPrefs.HasKey(key))
            {
                // Only a stored 1 reads as true; any other int, such as 2, reads as false.
                if (PlayerPrefs.GetInt(key) == 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The default is returned only when the key is absent; a stored 0 is returned as 0.
        /// </summary>
        public static int GetInt(GamePrefTypes type, int defaultValue = 0)
        {
            string key = GAME_NAME + type.ToString();
            if (!string.IsNullOrEmpty(key))
            {
                if (PlayerPrefs.HasKey(key))
                {
                    return PlayerPrefs.GetInt(key);
                }
            }

            return defaultValue;
        }


        public static float GetFloat(GamePrefTypes type)
        {
            string key = GAME_NAME + type.ToString();
            if (!string.IsNullOrEmpty(key))
            {
                if (PlayerPrefs.HasKey(key))
                {
                    return PlayerPrefs.GetFloat(key);
                }
            }

            return 0f;
        }

        public static void SetBool(GamePrefTypes type, bool value)
        {
            string key = GAME_NAME + type.ToString();
            if (!string.IsNullOrEmpty(key))
            {
                Log.Info(ObmeRix.LogTags.GamePref, string.Format("Set Int. key:({0}), value:({1}).", key, value));
                // Stored as an int because PlayerPrefs has no bool type; GetBool reads it back.
                if (value)
                {
                    PlayerPrefs.SetInt(key, 1);
                }
                else
                {
                    PlayerPrefs.SetInt(key, 0);
                }
            }
        }

        public static void SetInt(GamePrefTypes type, int value)
        {
            string key = GAME_NAME + type.ToString();
            if (!string.IsNullOrEmpty(key))
            {
                Log.Info(ObmeRix.LogTags.GamePref, string.Format("Set Int. key:({0}), value:({1}).", key, value));
                PlayerPrefs.SetInt(key, value);
            }
        }

        public static void SetFloat(GamePrefTypes type, float value)
        {
            string key = GAME_NAME + type.ToString();
            if (!string.IsNullOrEmpty(key))
            {
                Log.Info(ObmeRix.LogTags.GamePref, string.Format("Set Float. key:({0}), value:({1}).", key, value));
                PlayerPrefs.SetFloat(key, value);
            }
        }

        /// <summary>
        /// Removes only the early-access notice flag, so that notice reads as unset the next time
        /// it is checked.
        /// </summary>
        public static void ClearOnEntryPoint()
        {
            Delete(GamePrefTypes.EARLY_ACCESS_ENTER_NOTICE);
        }

        public static void Clear()
        {
            // Deletes the key of each enum value; keys not built from a GamePrefTypes value are
            // left in place.
            var prefValues = TSEnumEx.GetValues<GamePrefTypes>();
            foreach (var prefValue in prefValues)
            {
                Delete(prefValue);
            }
        }

        public static void Delete(GamePrefTypes type)
        {
            string key = GAME_NAME + type.ToString();
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // An absent key is simply skipped.
            if (PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }
        }
    }
}
