/*
 * Static helpers that convert between enum values, their names and integers, and look members up
 * by value, name fragment or computed key. Member lists come from GetValues and GetNames, which
 * can drop the lowest-valued member, and GetName, GetContainValues and GetContatinsKey scan that
 * list. Integer conversions go through BitConvert. String parses go through Enum.TryParse and log
 * a warning under LogTags.Develop when a name does not parse. The single-name ref overload and
 * both string-array parsers treat empty strings and the literal "None" as empty slots and leave
 * them at the default value, but ConvertListTo does not.
 */
using System;
using System.Collections.Generic;

using ObmeRix;

namespace BeldeRen
{
    public static class TSEnumEx
    {
        /// <summary>
        /// Enum.GetValues returns members sorted by their unsigned underlying value, not in
        /// declaration order, so "first" means the lowest value. With isExcludeFirst, {None=0, A=1,
        /// B=2} becomes [A, B]. An enum with fewer than two members is returned whole.
        /// </summary>
        public static T[] GetValues<T>(bool isExcludeFirst = false)
        {
            T[] values = (T[])Enum.GetValues(typeof(T));

            if (!isExcludeFirst)
            {
                return values;
            }

            if (values == null || values.Length < 2)
            {
                return values;
            }

            // Copies elements 1 to Length-1 into a new array that is one element shorter.
            var valueOthers = new T[values.Length - 1];
            for (int i = 1; i < values.Length; i++)
            {
                valueOthers[i - 1] = values[i];
            }

            return valueOthers;
        }

        /// <summary>
        /// Trims the same way as GetValues. GetNames is also ordered by value, so its names line up
        /// index for index with GetValues&lt;T&gt; called with the same flag.
        /// </summary>
        public static string[] GetNames<T>(bool isExcludeFirst = false)
        {
            string[] names = Enum.GetNames(typeof(T));

            if (!isExcludeFirst)
            {
                return names;
            }

            if (names == null || names.Length < 2)
            {
                return names;
            }

            var nameOthers = new string[names.Length - 1];
            for (int i = 1; i < names.Length; i++)
            {
                nameOthers[i - 1] = names[i];
            }

            return nameOthers;
        }

        public static TEnum ToEnum<TEnum>(this int value) where TEnum : struct
        {
            return BitConvert.IntToEnum32<TEnum>(value);
        }

        /// <summary>
        /// Enum.IsDefined is case-sensitive and does not accept numeric strings, so an unknown name
        /// returns default with no log. The ignoreCase flag on Parse only matters after that check
        /// has passed.
        /// </summary>
        public static TEnum ToEnum<TEnum>(this string value) where TEnum : struct
        {
            if (!Enum.IsDefined(typeof(TEnum), value))
            {
                return default(TEnum);
            }

            return (TEnum)Enum.Parse(typeof(TEnum), value, true);
        }

        public static int ToInt(this bool boolValue)
        {
            return boolValue ? 1 : 0;
        }

        /// <summary>
        /// The cast truncates toward zero, so 2.9f gives 2 and -2.9f gives -2.
        /// </summary>
        public static int ToInt(this float floatValue)
        {
            return (int)floatValue;
        }

        public static int ToInt<TEnum>(this TEnum enumName) where TEnum : struct
        {
            return BitConvert.Enum32ToInt(enumName);
        }

        public static int[] ToInt<TEnum>(this TEnum[] enumNames) where TEnum : struct
        {
            int[] array = new int[enumNames.Length];
            for (int i = 0; i < enumNames.Length; i++)
            {
                array[i] = BitConvert.Enum32ToInt(enumNames[i]);
            }
            return array;
        }

        /// <summary>
        /// The int from Enum32ToInt is widened to float implicitly.
        /// </summary>
        public static float ToFloat<TEnum>(this TEnum enumName) where TEnum : struct
        {
            return BitConvert.Enum32ToInt(enumName);
        }

        public static TEnum ConvertTo<TEnum>(this string nameString) where TEnum : struct
        {
            // When the parse fails, TryParse leaves result at default. The warning is then logged
            // and the default member is returned instead of an exception being thrown.
            if (Enum.TryParse(nameString, out TEnum result))
            {
                return result;
            }

            Log.Warning(LogTags.Develop, "변환에 실패하였습니다. string: " + nameString + ", Type: " + typeof(TEnum));
            return result;
        }

        public static TEnum[] ConvertTo<TEnum>(this string[] nameStrings) where TEnum : struct
        {
            // Null or empty input returns null, not an empty array.
            if (nameStrings == null || nameStrings.Length == 0)
            {
                return null;
            }

            TEnum[] result = new TEnum[nameStrings.Length];
            for (int i = 0; i < nameStrings.Length; i++)
            {
                // Empty entries and "None" are skipped and keep default in their slot, so indices
                // still match the input.
                if (string.IsNullOrEmpty(nameStrings[i]) || nameStrings[i] == "None")
                {
                    continue;
                }

                // A failed parse also leaves default in its slot. Only the warning marks it, and
                // the array is still returned.
                if (!Enum.TryParse<TEnum>(nameStrings[i], out result[i]))
                {
                    Log.Warning(LogTags.Develop, "변환에 실패하였습니다. string: " + nameStrings[i] + ", Type: " + typeof(TEnum));
                }
            }
            return result;
        }

        public static bool ConvertTo<TEnum>(ref this TEnum name, string nameString, bool ignoreLog = false) where TEnum : struct
        {
            // For an empty string or "None", name is left unchanged and the method returns true. A
            // failed parse also leaves name unchanged but returns false, and logs unless ignoreLog
            // is set.
            if (string.IsNullOrEmpty(nameString) || nameString == "None")
            {
                return true;
            }

            if (!Enum.TryParse(nameString, out TEnum result))
            {
                if (!ignoreLog)
                {
                    Log.Warning(LogTags.Develop, "변환에 실패하였습니다. string: " + nameString + ", Type: " + typeof(TEnum));
                }
                return false;
            }

            name = result;
            return true;
        }

        public static bool ConvertTo<TEnum>(ref TEnum[] names, string[] nameStrings) where TEnum : struct
        {
            bool success = true;

            // Null or empty input returns true and leaves the caller's array untouched, including
            // any old values.
            if (nameStrings == null || nameStrings.Length == 0)
            {
                return success;
            }

            // Otherwise names is replaced by a new array the size of the input. Skipped or failed
            // entries stay default, and one failure makes the result false.
            names = new TEnum[nameStrings.Length];
            for (int i = 0; i < nameStrings.Length; i++)
            {
                if (string.IsNullOrEmpty(nameStrings[i]) || nameStrings[i] == "None")
                {
                    continue;
                }

                if (!Enum.TryParse(nameStrings[i], out names[i]))
                {
                    Log.Warning(LogTags.Develop, "변환에 실패하였습니다. string: " + nameStrings[i] + ", Type: " + typeof(TEnum));
                    success = false;
                }
            }
            return success;
        }

        public static bool ConvertTo<TEnum>(ref TEnum[] names, int[] namesToInt) where TEnum : struct
        {
            bool success = true;

            if (namesToInt == null || namesToInt.Length == 0)
            {
                return success;
            }

            // Each int goes through ToEnum and nothing here sets success to false, so the method
            // always returns true. Null or empty input leaves names as it was.
            names = new TEnum[namesToInt.Length];
            for (int i = 0; i < namesToInt.Length; i++)
            {
                names[i] = namesToInt[i].ToEnum<TEnum>();
            }
            return success;
        }

        public static bool ConvertListTo<TEnum>(ref List<TEnum> names, List<string> nameStrings) where TEnum : struct
        {
            bool success = true;

            // names must already exist when there is input, because it is cleared and refilled in
            // place. Entries that fail to parse are dropped, so the list can end up shorter than
            // nameStrings. Empty strings and "None" get no special case and go straight to
            // TryParse.
            if (nameStrings != null && nameStrings.Count > 0)
            {
                names.Clear();

                for (int i = 0; i < nameStrings.Count; i++)
                {
                    if (!Enum.TryParse(nameStrings[i], out TEnum result))
                    {
                        Log.Warning(LogTags.Develop, "변환에 실패하였습니다. string: " + nameStrings[i] + ", Type: " + typeof(TEnum));
                        success = false;
                    }
                    else
                    {
                        names.Add(result);
                    }
                }
            }
            return success;
        }

        public static TEnum GetName<TEnum>(this int index) where TEnum : struct
        {
            // Searches the members in value order for one whose integer equals index and returns
            // the first match. With no match it logs a warning and returns default.
            TEnum[] enumValues = GetValues<TEnum>();

            for (int i = 0; i < enumValues.Length; i++)
            {
                if (enumValues[i].ToInt() == index)
                {
                    return enumValues[i];
                }
            }

            Log.Warning(LogTags.Develop, "매개변수의 인덱스가 enum에 존재하지 않습니다. Type: " + typeof(TEnum));
            return default(TEnum);
        }

        public static TEnum[] GetContainValues<TEnum>(this string index) where TEnum : struct
        {
            TEnum[] enumValues = GetValues<TEnum>();
            List<TEnum> names = new List<TEnum>();
            for (int i = 0; i < enumValues.Length; i++)
            {
                // Matching is ordinal and case-sensitive: "Fire" matches FireBall and BigFire but
                // not fireWall. When nothing matches, the result is an empty array.
                if (enumValues[i].ToString().Contains(index))
                {
                    names.Add(enumValues[i]);
                }
            }

            return names.ToArray();
        }

        public static T GetContatinsKey<T>(int key)
        {
            T[] enumValues = GetValues<T>();

            if (enumValues.Length != 0)
            {
                for (int i = 0; i < enumValues.Length; i++)
                {
                    // Compares BitConvert.GetStringConvertKey of each member name with key and
                    // returns the first member that matches.
                    if (BitConvert.GetStringConvertKey(enumValues[i].ToString()) == key)
                    {
                        return enumValues[i];
                    }
                }
            }

            // 없는 경우 첫 번째 값을 반환합니다.
            return enumValues[0];
        }

        /// <summary>
        /// True for the member valued 0, the None of the name enums.
        /// </summary>
        public static bool IsNone<TEnum>(this TEnum name) where TEnum : struct, Enum
        {
            return EqualityComparer<TEnum>.Default.Equals(name, default(TEnum));
        }
    }
}
