using System.Collections;
using System.Collections.Generic;
using ObmeRix.Data;

namespace BeldeRen
{
    /// <summary>
    /// Validity checks used before reading data. Null is never valid; a destroyed engine object
    /// counts as null; a collection is valid when it holds at least one entry; a sheet row (IData)
    /// is valid when its key is set, which rules out the empty rows the Find*Clone lookups return
    /// on a miss.
    /// </summary>
    public static class DataValidator
    {
        #region Objects

        public static bool IsValid(this object value)
        {
            if (IsNull(value))
            {
                return false;
            }

            ICollection collection = value as ICollection;
            if (collection != null)
            {
                return collection.Count > 0;
            }

            return true;
        }

        public static bool IsValid<TKey>(this IData<TKey> data)
        {
            if (data == null)
            {
                return false;
            }

            TKey key = data.GetKey();
            if (key == null)
            {
                return false;
            }

            string keyString = key as string;
            if (keyString != null)
            {
                return keyString.Length > 0;
            }

            return !EqualityComparer<TKey>.Default.Equals(key, default(TKey));
        }

        #endregion

        #region Collections

        public static bool IsValid<T>(this T[] array)
        {
            return array != null && array.Length > 0;
        }

        public static bool IsValid<T>(this List<T> list)
        {
            return list != null && list.Count > 0;
        }

        public static bool IsValid<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
        {
            return dictionary != null && dictionary.Count > 0;
        }

        public static bool IsValid<TKey, TValue>(this ListMultiMap<TKey, TValue> map)
        {
            return map != null && map.KeysCount > 0;
        }

        public static bool IsInvalid<T>(this List<T> list)
        {
            return !IsValid(list);
        }

        public static bool IsValidArray<T>(this T[] array)
        {
            return array != null && array.Length > 0;
        }

        #endregion

        #region Null

        /// <summary>
        /// A copy without the null (or destroyed) entries; a null array gives an empty one.
        /// </summary>
        public static T[] RemoveNull<T>(this T[] array)
        {
            List<T> result = new List<T>();
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    if (!IsNull(array[i]))
                    {
                        result.Add(array[i]);
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Removes the null (or destroyed) entries in place.
        /// </summary>
        public static void RemoveNull<T>(this List<T> list)
        {
            if (list != null)
            {
                list.RemoveAll(item => IsNull(item));
            }
        }

        private static bool IsNull(object value)
        {
            if (value == null)
            {
                return true;
            }

            UnityEngine.Object engineObject = value as UnityEngine.Object;
            if (engineObject is object)
            {
                return engineObject == null;
            }

            return false;
        }

        #endregion
    }
}
