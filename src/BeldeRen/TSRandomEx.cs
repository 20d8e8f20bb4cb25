/*
 * Random helpers for booleans, floats, integer and float ranges, and 2D offsets. Every draw builds
 * a new System.Random seeded from the hash of a fresh Guid, so calls share no generator state.
 */
using System;

using UnityEngine;

using static BeldeRen.TSValueEx;

namespace BeldeRen
{
    public static class TSRandomEx
    {
        private static System.Random GetRandom()
        {
            return new System.Random(Guid.NewGuid()
                .GetHashCode());
        }

        public static bool GetBoolValue()
        {
            // Next(0, 2) returns 0 or 1, so each result has even odds.
            return GetRandom()
                .Next(0, 2) == 1;
        }

        public static float GetFloatValue()
        {
            return (float)GetRandom()
                .NextDouble();
        }

        public static Vector2 GetVector2Value(Vector2 size)
        {
            // An axis of zero size skips the draw. Otherwise a size.x of 3 gives an x between -3
            // and 3.
            float x = IsZero(size.x) ? 0 : Range(-size.x, size.x);
            float y = IsZero(size.y) ? 0 : Range(-size.y, size.y);

            return new Vector2(x, y);
        }

        public static Vector3 GetVector3Value(this Vector2 size)
        {
            float x = IsZero(size.x) ? 0 : Range(-size.x, size.x);
            float y = IsZero(size.y) ? 0 : Range(-size.y, size.y);

            // The two-argument Vector3 constructor sets z to 0.
            return new Vector3(x, y);
        }

        /// <summary>
        /// 랜덤 정수 값을 얻습니다. (min ~ max)
        /// </summary>
        public static int Range(int min, int max)
        {
            // An empty or inverted range returns min without drawing.
            if (min >= max)
            {
                return min;
            }

            // Next excludes max, so Range(1, 4) yields 1, 2 or 3.
            return GetRandom()
                .Next(min, max);
        }

        /// <summary>
        /// 랜덤 부동소수점형 값을 얻습니다. (min ~ max)
        /// </summary>
        public static float Range(float min, float max)
        {
            if (IsEqual(min, max))
            {
                return min;
            }

            // Scales a sample from [0, 1) onto the span. With min 2, max 6 and a sample of 0.5,
            // the result is 0.5 * 4 + 2 = 4.
            return GetFloatValue() * (max - min) + min;
        }
    }
}
