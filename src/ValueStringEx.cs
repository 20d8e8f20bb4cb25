using System;
using System.Globalization;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Number texts for the UI and the logs, in the invariant culture. A value keeps at most the
    /// given number of decimals (two by default) and drops trailing zeros; a percent is the value
    /// times 100 followed by "%". With isSelect the text is in the select color.
    /// </summary>
    public static class ValueStringEx
    {
        private const int DEFAULT_DIGITS = 2;

        #region Value

        /// <summary>
        /// For example, 1.5 gives "1.5" and 2.0 gives "2".
        /// </summary>
        public static string GetValueString(this float value, bool isSelect = false)
        {
            return Select(Format(value, DEFAULT_DIGITS), isSelect);
        }

        public static string GetValueString(this float value, int digits)
        {
            return Format(value, digits);
        }

        public static string GetValueString(this float value, float digits)
        {
            return Format(value, Mathf.RoundToInt(digits));
        }

        public static string GetValueString(this int value, bool isSelect = false)
        {
            return Select(value.ToString(CultureInfo.InvariantCulture), isSelect);
        }

        /// <summary>
        /// A percent stat (StatEnumChecker.IsPercent) as a percent, any other as a value.
        /// </summary>
        public static string GetValueString(this StatNames statName, float value, bool isSelect = false)
        {
            if (statName.IsPercent())
            {
                return GetPercentString(value, isSelect);
            }
            return GetValueString(value, isSelect);
        }

        /// <summary>
        /// "min ~ max" in the form GetValueString gives the stat.
        /// </summary>
        public static string GetRangeString(StatNames statName, float minValue, float maxValue)
        {
            return string.Format("{0} ~ {1}", GetValueString(statName, minValue), GetValueString(statName, maxValue));
        }

        /// <summary>
        /// The value with thousands separators. For example, 12345 gives "12,345".
        /// </summary>
        public static string GetDigitString(this int value)
        {
            return value.ToString("#,0", CultureInfo.InvariantCulture);
        }

        public static string ToValueString<T>(this T value) where T : IFormattable
        {
            return value.ToString(null, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Percent

        /// <summary>
        /// For example, 0.255 gives "25.5%".
        /// </summary>
        public static string GetPercentString(this float value, bool isSelect = false)
        {
            return Select(Format(value * 100f, DEFAULT_DIGITS) + "%", isSelect);
        }

        public static string GetPercentString(this float value, int digits)
        {
            return Format(value * 100f, digits) + "%";
        }

        public static string GetPercentString(this float value, float digits)
        {
            return GetPercentString(value, Mathf.RoundToInt(digits));
        }

        #endregion

        #region Internal

        private static string Format(float value, int digits)
        {
            double rounded = Math.Round(value, Mathf.Clamp(digits, 0, 6), MidpointRounding.AwayFromZero);
            return rounded.ToString("0.######", CultureInfo.InvariantCulture);
        }

        private static string Select(string text, bool isSelect)
        {
            return isSelect ? text.ToSelectString() : text;
        }

        #endregion
    }
}
