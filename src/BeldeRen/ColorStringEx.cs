using System.Globalization;
using ObmeRix;
using StringBuildUtils;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Wraps text in rich-text color tags ("&lt;color=#RRGGBBAA&gt;text&lt;/color&gt;"), read by
    /// TextMeshPro and by the developer GUI.
    /// </summary>
    public static class ColorStringEx
    {
        private static readonly Color ERROR_COLOR = new Color(1f, 0.3f, 0.3f, 1f);
        private static readonly Color WARNING_COLOR = new Color(1f, 0.75f, 0.2f, 1f);

        #region Color

        public static string ToColorString(this string text, Color color)
        {
            return string.Format("<color={0}>{1}</color>", TSColorEx.ColorToHex(color), text);
        }

        public static string ToColorString(this int value, Color color)
        {
            return ToColorString(value.ToString(), color);
        }

        /// <summary>
        /// The float is written the shortest way that reads back the same, in the invariant
        /// culture.
        /// </summary>
        public static string ToColorString(this float value, Color color)
        {
            return ToColorString(value.ToString(CultureInfo.InvariantCulture), color);
        }

        #endregion

        #region State

        public static string ToSelectString(this string text)
        {
            return ToColorString(text, TSColors.Select);
        }

        /// <summary>
        /// The number padded with zeros to at least minDigits digits.
        /// </summary>
        public static string ToSelectString(this int value, int minDigits = 1)
        {
            return ToColorString(value.ToString("D" + Mathf.Max(1, minDigits)), TSColors.Select);
        }

        public static string ToSelectString(this float value)
        {
            return ToColorString(value, TSColors.Select);
        }

        public static string ToSelectString<T>(this T value) where T : struct, System.Enum
        {
            return ToColorString(value.ToString(), TSColors.Select);
        }

        public static string ToDisableString(this string text)
        {
            return ToColorString(text, TSColors.Disable);
        }

        public static string ToDisableString(this int value)
        {
            return ToColorString(value, TSColors.Disable);
        }

        public static string ToDisableString<T>(this T value) where T : struct, System.Enum
        {
            return ToColorString(value.ToString(), TSColors.Disable);
        }

        public static string ToErrorString(this string text)
        {
            return ToColorString(text, ERROR_COLOR);
        }

        public static string ToErrorString(this int value)
        {
            return ToColorString(value, ERROR_COLOR);
        }

        public static string ToErrorString(this float value)
        {
            return ToColorString(value, ERROR_COLOR);
        }

        public static string ToWarningString(this string text)
        {
            return ToColorString(text, WARNING_COLOR);
        }

        #endregion

        #region Grade

        /// <summary>
        /// text in the color of grade (TSColors.GetColor).
        /// </summary>
        public static string ToColorGradeString(this GradeNames grade, string text)
        {
            return ToColorString(text, TSColors.GetColor(grade));
        }

        public static string ToColorGradeString(this string text, GradeNames grade)
        {
            return ToColorString(text, TSColors.GetColor(grade));
        }

        /// <summary>
        /// The developer GUI form. The GUI draws on a dark box, so the gray of Normal is lightened
        /// to stay readable.
        /// </summary>
        public static string ToColorGradeStringGUI(this GradeNames grade, string text)
        {
            if (grade == GradeNames.Normal)
            {
                return ToColorString(text, TSColors.White);
            }
            return ToColorString(text, TSColors.GetColor(grade));
        }

        #endregion

        #region Value

        /// <summary>
        /// text in the color of the value kind: ranges and descriptions in the description colors,
        /// increases green, decreases red, physical and magic attack in their damage colors.
        /// </summary>
        public static string ToColorValueString(this StringColorTypes type, string text)
        {
            return ToColorString(text, GetValueColor(type));
        }

        public static string ToColorValueString(this string text, StringColorTypes type)
        {
            return ToColorString(text, GetValueColor(type));
        }

        private static Color GetValueColor(StringColorTypes type)
        {
            switch (type)
            {
                case StringColorTypes.Range:
                    return TSColors.SubDescription;
                case StringColorTypes.Increase:
                    return TSColors.Green;
                case StringColorTypes.Decrease:
                    return TSColors.Red;
                case StringColorTypes.PhysicalAttack:
                    return TSColors.Physical;
                case StringColorTypes.MagicAttack:
                    return TSColors.Magical;
                case StringColorTypes.Description:
                    return TSColors.Description;
                case StringColorTypes.Deactivate:
                    return TSColors.Disable;
                case StringColorTypes.ActivateRune:
                    return TSColors.ActivateYellow;
                case StringColorTypes.Value:
                    return TSColors.Value;
                default:
                    return TSColors.White;
            }
        }

        #endregion
    }
}
