using System.Collections.Generic;
using System.Text;

namespace BeldeRen
{
    /// <summary>
    /// Text forms of arrays and lists for logs and serialized string copies of enum arrays.
    /// </summary>
    public static class StringEx
    {
        private const string SEPARATOR = ", ";

        /// <summary>
        /// The entries joined by ", "; a null array gives an empty string. For example,
        /// { Fire, Frost } gives "Fire, Frost".
        /// </summary>
        public static string GetString<T>(this T[] array)
        {
            if (array == null)
            {
                return string.Empty;
            }

            return string.Join(SEPARATOR, array);
        }

        /// <summary>
        /// The entries joined by ", ", each in the select color when isSelect is true.
        /// </summary>
        public static string GetString(this List<string> list, bool isSelect)
        {
            if (list == null)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(SEPARATOR);
                }
                builder.Append(isSelect ? list[i].ToSelectString() : list[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Each entry's ToString, in order; a null array gives an empty one.
        /// </summary>
        public static string[] GetStringArray<T>(this T[] array)
        {
            if (array == null)
            {
                return new string[0];
            }

            string[] result = new string[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                result[i] = array[i].ToString();
            }
            return result;
        }

        /// <summary>
        /// Lower case in the invariant culture, as sprite and resource names are written.
        /// </summary>
        public static string ToLowerString(this string text)
        {
            return text == null ? string.Empty : text.ToLowerInvariant();
        }

        public static string ToLowerString<T>(this T value) where T : struct, System.Enum
        {
            return value.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// "True" or "False".
        /// </summary>
        public static string ToBoolString(this bool value)
        {
            return value ? "True" : "False";
        }
    }
}
