using System;
using System.Collections.Generic;
using System.Globalization;

namespace BeldeRen
{
    /// <summary>
    /// Parses the text columns of the data sheets. A list column holds its values separated by
    /// commas ("Fire, Frost"); an empty column keeps the default given by the caller. Numbers use
    /// the invariant culture.
    /// </summary>
    public static class DataConverter
    {
        private static readonly char[] SEPARATORS = new char[] { ',' };

        /// <summary>
        /// The member named text (case ignored when ignoreCase is true), or default when no member
        /// has that name.
        /// </summary>
        public static TEnum ToEnum<TEnum>(string text, bool ignoreCase = false) where TEnum : struct
        {
            TEnum result;
            if (!string.IsNullOrEmpty(text) && Enum.TryParse(text.Trim(), ignoreCase, out result))
            {
                return result;
            }

            Log.Warning("{0}를 {1}로 변환할 수 없습니다.", text, typeof(TEnum).Name);
            return default(TEnum);
        }

        /// <summary>
        /// Each entry that names a member; entries that do not are logged and left out. When no
        /// entry converts, defaultValues is returned.
        /// </summary>
        public static TEnum[] ToEnumArray<TEnum>(string text, TEnum[] defaultValues) where TEnum : struct
        {
            string[] parts = Split(text);
            if (parts.Length == 0)
            {
                return defaultValues;
            }

            List<TEnum> result = new List<TEnum>();
            for (int i = 0; i < parts.Length; i++)
            {
                TEnum value;
                if (Enum.TryParse(parts[i], false, out value))
                {
                    result.Add(value);
                }
                else
                {
                    Log.Warning("{0}를 {1}로 변환할 수 없습니다.", parts[i], typeof(TEnum).Name);
                }
            }

            return result.Count > 0 ? result.ToArray() : defaultValues;
        }

        public static int[] ToIntArray(string text, int[] defaultValues)
        {
            string[] parts = Split(text);
            if (parts.Length == 0)
            {
                return defaultValues;
            }

            List<int> result = new List<int>();
            for (int i = 0; i < parts.Length; i++)
            {
                int value;
                if (int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    result.Add(value);
                }
                else
                {
                    Log.Warning("{0}를 int로 변환할 수 없습니다.", parts[i]);
                }
            }

            return result.Count > 0 ? result.ToArray() : defaultValues;
        }

        public static float[] ToFloatArray(string text, float[] defaultValues)
        {
            string[] parts = Split(text);
            if (parts.Length == 0)
            {
                return defaultValues;
            }

            List<float> result = new List<float>();
            for (int i = 0; i < parts.Length; i++)
            {
                float value;
                if (float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    result.Add(value);
                }
                else
                {
                    Log.Warning("{0}를 float로 변환할 수 없습니다.", parts[i]);
                }
            }

            return result.Count > 0 ? result.ToArray() : defaultValues;
        }

        public static string[] ToStringArray(string text, string[] defaultValues)
        {
            string[] parts = Split(text);
            return parts.Length > 0 ? parts : defaultValues;
        }

        private static string[] Split(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new string[0];
            }

            List<string> result = new List<string>();
            string[] parts = text.Split(SEPARATORS);
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                if (part.Length > 0)
                {
                    result.Add(part);
                }
            }
            return result.ToArray();
        }
    }
}
