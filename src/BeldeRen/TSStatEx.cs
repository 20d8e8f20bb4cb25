/*
 * Scales stat values by level or stack count and reads a named stat from a character. Each formula
 * adds its step once for every level or stack above 1.
 */
using ObmeRix;
using BeldeRen;

using UnityEngine;

namespace BeldeRen
{
    public static class TSStatEx
    {
        // Level 입니다!!!
        public static int GetValueByLevel(int value, int valueByLevel, int level)
        {
            // Level 0 yields 0 and level 1 yields the base value. Higher levels add valueByLevel
            // once per extra level: value 10, valueByLevel 3 and level 4 give 10 + 3 * 3 = 19.
            if (level == 0)
            {
                return 0;
            }

            if (level == 1)
            {
                return value;
            }

            // A zero step returns the base value directly, which is what the formula would also
            // give.
            if (valueByLevel == 0)
            {
                return value;
            }

            return value + valueByLevel * (level - 1);
        }

        public static float GetValueByLevel(float value, float valueByLevel, int level)
        {
            if (level == 0)
            {
                return 0f;
            }

            if (level == 1)
            {
                return value;
            }

            if (TSValueEx.IsZero(valueByLevel))
            {
                return value;
            }

            return value + valueByLevel * (level - 1);
        }

        // 중첩입니다!!!
        public static float GetValueByStack(float value, float valueByStack, int stack)
        {
            // Unlike the level formulas, stack 0 still returns the base value. Stack 3 with value
            // 5 and valueByStack 2 gives 5 + 2 * 2 = 9.
            if (stack == 0 || stack == 1)
            {
                return value;
            }

            return value + valueByStack * (stack - 1);
        }

        /// <summary>
        /// 캐릭터의 능력치를 찾아 반환합니다.
        /// </summary>
        public static float FindStatValue(this TSCharacter character, StatNames statName)
        {
            // A missing character or Stat returns 0 instead of throwing.
            if (character != null && character.Stat != null)
            {
                return character.Stat.FindValue(statName);
            }

            return 0f;
        }

        public static void LogStat(this string key, StatNames statName, float statValue)
        {
        }

        public static void LogStat(this string key, StatNames[] statNames, float[] statValues)
        {
            for (int i = 0; i < statNames.Length; i++)
            {
                if (statNames[i] == StatNames.None)
                {
                    return;
                }
            }
        }
    }
}
