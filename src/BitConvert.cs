using System;

namespace ObmeRix
{
    /// <summary>
    /// Conversions between 32-bit enums, ints and string keys.
    /// </summary>
    public static class BitConvert
    {
        /// <summary>
        /// The underlying int of an enum (or the int itself). For example, an enum member declared
        /// third with implicit values gives 2.
        /// </summary>
        public static int Enum32ToInt<T>(this T value) where T : struct
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Same value as Enum32ToInt.
        /// </summary>
        public static int ToInt32<T>(this T value) where T : struct, Enum
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// The enum member whose value is key. A value with no member still converts, as a cast
        /// would.
        /// </summary>
        public static T IntToEnum32<T>(int key) where T : struct
        {
            return (T)Enum.ToObject(typeof(T), key);
        }

        /// <summary>
        /// A stable int for a string (32-bit FNV-1a over its characters), the same in every run, so
        /// it can be stored or compared across sessions. A null or empty string gives 0.
        /// </summary>
        public static int GetStringConvertKey(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            unchecked
            {
                uint hash = 2166136261;
                for (int i = 0; i < value.Length; i++)
                {
                    hash ^= value[i];
                    hash *= 16777619;
                }
                return (int)hash;
            }
        }
    }
}
