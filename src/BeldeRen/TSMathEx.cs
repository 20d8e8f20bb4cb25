using System;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Number helpers; the float and int extension forms call TSValueEx.
    /// </summary>
    public static class TSMathEx
    {
        /// <summary>
        /// Maps a 0..1 value back onto min..max. For example, 0.25 between 0 and 200 gives 50.
        /// </summary>
        public static double DeNormalize(float normalized, int min, int max)
        {
            return min + (double)normalized * (max - min);
        }

        /// <summary>
        /// The whole number of times divisor fits in value, rounded down; 0 when divisor is 0.
        /// For example, 7 and 3 give 2.
        /// </summary>
        public static int Quotient(int value, float divisor)
        {
            if (divisor == 0f)
            {
                return 0;
            }
            return (int)Math.Floor(value / divisor);
        }

        /// <summary>
        /// Rounds to two decimals, half away from zero. For example, 0.125 gives 0.13.
        /// </summary>
        public static float RoundSecondNumber(float value)
        {
            return TSValueEx.RoundWithDigits(value, 2);
        }

        #region Extension

        public static bool IsZero(this float value)
        {
            return TSValueEx.IsZero(value);
        }

        public static bool IsEqual(this float value, float other)
        {
            return TSValueEx.IsEqual(value, other);
        }

        public static float GetDifference(this float value, float other)
        {
            return TSValueEx.GetDifference(value, other);
        }

        public static float SafeDivide(this float dividend, float divisor, float fallback = 0f)
        {
            return TSValueEx.SafeDivide(dividend, divisor, fallback);
        }

        public static float SafeDivide(this int dividend, int divisor, float fallback = 0f)
        {
            return TSValueEx.SafeDivide(dividend, divisor, fallback);
        }

        public static float SafeDivide01(this float dividend, float divisor, float fallback = 0f)
        {
            return TSValueEx.SafeDivide01(dividend, divisor, fallback);
        }

        public static float CeilingWithDigits(this float value, int digits)
        {
            return TSValueEx.CeilingWithDigits(value, digits);
        }

        public static float Abs(this float value)
        {
            return Math.Abs(value);
        }

        public static bool IsNaN(this float value)
        {
            return float.IsNaN(value);
        }

        /// <summary>
        /// The value at level: level 1 is value itself, and each level above adds valueByLevel.
        /// </summary>
        public static float GetValueByLevel(this float value, float valueByLevel, int level)
        {
            return TSStatEx.GetValueByLevel(value, valueByLevel, level);
        }

        public static float GetValueByLevel(this int value, float valueByLevel, int level)
        {
            return TSStatEx.GetValueByLevel(value, valueByLevel, level);
        }

        /// <summary>
        /// Unit direction of an angle in degrees, counter-clockwise from +x. For example, 90 gives
        /// (0, 1, 0).
        /// </summary>
        public static Vector3 ToVector3(this float angle)
        {
            float radian = angle * Mathf.Deg2Rad;
            return new Vector3(Mathf.Cos(radian), Mathf.Sin(radian), 0f);
        }

        #endregion
    }
}
