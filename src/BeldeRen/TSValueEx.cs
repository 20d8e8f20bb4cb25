using System;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Number helpers, called through the class (TSMathEx has the extension forms). Float comparisons use Mathf.Approximately; divisions by zero return the
    /// given fallback instead of infinity or NaN.
    /// </summary>
    public static class TSValueEx
    {
        #region Compare

        public static bool IsZero(float value)
        {
            return Mathf.Approximately(value, 0f);
        }

        public static bool IsEqual(float value, float other)
        {
            return Mathf.Approximately(value, other);
        }

        /// <summary>
        /// Distance between two values, always positive. For example, 3 and -2 give 5.
        /// </summary>
        public static float GetDifference(float value, float other)
        {
            return Mathf.Abs(value - other);
        }

        public static float GetDifference(int value, float other)
        {
            return Mathf.Abs(value - other);
        }

        #endregion

        #region Divide

        public static float SafeDivide(float dividend, float divisor, float fallback = 0f)
        {
            if (IsZero(divisor))
            {
                return fallback;
            }
            return dividend / divisor;
        }

        public static float SafeDivide(int dividend, int divisor, float fallback = 0f)
        {
            if (divisor == 0)
            {
                return fallback;
            }
            return (float)dividend / divisor;
        }

        /// <summary>
        /// SafeDivide clamped to 0..1, for ratios such as current / max.
        /// </summary>
        public static float SafeDivide01(float dividend, float divisor, float fallback = 0f)
        {
            return Mathf.Clamp01(SafeDivide(dividend, divisor, fallback));
        }

        #endregion

        #region Round

        /// <summary>
        /// Rounds up at the given number of decimals. For example, 1.21 with 1 digit gives 1.3.
        /// </summary>
        public static float CeilingWithDigits(float value, int digits)
        {
            double scale = Math.Pow(10, digits);
            return (float)(Math.Ceiling(Math.Round(value * scale, 4)) / scale);
        }

        /// <summary>
        /// Rounds half away from zero at the given number of decimals. For example, 1.25 with 1
        /// digit gives 1.3.
        /// </summary>
        public static float RoundWithDigits(float value, int digits)
        {
            return (float)Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }

        #endregion
    }
}
