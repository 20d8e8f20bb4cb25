/*
 * Holds one engraving price row per level. GetValue combines the base price, the level, a grade
 * multiplier and a use-count factor into a rounded integer cost.
 */
using UnityEngine;

using BeldeRen;

namespace ObmeRix.Data
{
    public class ItemEngravingData : IData<int>
    {
        public int Level;

        public int DefaultPrice;
        public float MagicMultiplier;
        public float RareMultiplier;
        public float UseCountMultiplier;

        public int GetKey() => Level;

        public ItemEngravingData()
        {
        }

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }

        public ItemEngravingData Clone()
        {
            return new ItemEngravingData()
            {
                Level = Level,
                DefaultPrice = DefaultPrice,
                MagicMultiplier = MagicMultiplier,
                RareMultiplier = RareMultiplier,
                UseCountMultiplier = UseCountMultiplier,
            };
        }

        /// <summary>
        /// Magic and Rare use their own multipliers, while any other grade uses 1. A positive count
        /// becomes count × UseCountMultiplier, otherwise the factor stays 1. For example,
        /// DefaultPrice 100, Level 3, Rare 1.5, count 2 and UseCountMultiplier 0.5 gives 100 × 3 ×
        /// 1.5 × 1 = 450.
        /// </summary>
        public int GetValue(GradeNames gradeName, int count)
        {
            // 등급 계수 곱하기 아이템 레벨에 기반한 계수 * 가격 재련 계수 * 이용 횟수에 따른 계수(필요시)
            float magicMultiplier = 1f;

            switch (gradeName)
            {
                case GradeNames.Magic:
                    magicMultiplier = MagicMultiplier;
                    break;
                case GradeNames.Rare:
                    magicMultiplier = RareMultiplier;
                    break;
            }

            float useCount = 1f;

            if (count > 0)
            {
                useCount = count * UseCountMultiplier;
            }

            // Mathf.Round rounds halves to the nearest even number before the cast to int.
            return (int)Mathf.Round(DefaultPrice * Level * magicMultiplier * useCount);
        }
    }
}
