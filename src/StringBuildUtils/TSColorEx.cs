using UnityEngine;

namespace StringBuildUtils
{
    public static class TSColorEx
    {
        /// <summary>
        /// "#RRGGBBAA" for a rich-text color tag, each channel clamped to 0..1 and rounded to a
        /// byte. For example, Color.red gives "#FF0000FF".
        /// </summary>
        public static string ColorToHex(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", ToByte(color.r), ToByte(color.g), ToByte(color.b), ToByte(color.a));
        }

        private static int ToByte(float value)
        {
            return Mathf.RoundToInt(Mathf.Clamp01(value) * 255f);
        }
    }
}
