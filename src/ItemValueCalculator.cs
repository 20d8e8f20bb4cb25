/*
 * Rolls option values and splits a base stat into two random parts, using TSRandomEx for the
 * randomness.
 */
using System;
using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// 아이템 능력치를 계산하는 계산기
    /// </summary>
    public static class ItemValueCalculator
    {
        /// <summary>
        /// 옵션 수치 계산 
        /// </summary>
        public static float GetOptionValue(StatNames statName, float minValue, float maxValue)
        {
            // Percent stats roll a float and round it. Other stats roll on truncated integer
            // bounds; for example, 2.7..5.9 becomes Range(2, 6).
            if (StatEnumChecker.IsPercent(statName))
                return TSMathEx.RoundSecondNumber(TSRandomEx.Range(minValue, maxValue));
            else
                return TSRandomEx.Range((int)minValue, (int)maxValue + 1);
        }

        /// <summary>
        /// 옵션 1번 옵션 2개로 나누기
        /// </summary>
        public static float[] GetDivideBaseValue(float baseStatValue)
        {
            List<float> result = new List<float>();

            int divMultiplier   = TSRandomEx.Range(1, 10); 
            float baseStatValue1     = ( float ) System.Math.Ceiling(DivideValue(baseStatValue, divMultiplier));
            // Example: a base of 1 with multiplier 5 gives ceil(0.5) = 1, which equals the base,
            // so the first part drops to 0 and the parts are 0 and 1. A base of 20 with multiplier
            // 5 gives 10 and 10.
            if (baseStatValue1 == baseStatValue)
            {
                baseStatValue1--;
            }
            float baseStatValue2     = baseStatValue - baseStatValue1;

            result.Add(baseStatValue1);
            result.Add(baseStatValue2);

            return result.ToArray();
        }

        /// <summary>
        /// 배율에 따른 값
        /// </summary>
        private static float DivideValue(float value, int divideMultiplier)
        {
            // Scales value by divideMultiplier tenths; for example, 4 gives 40% of value.
            return value * (divideMultiplier * 0.1f);
        }
    }
}
