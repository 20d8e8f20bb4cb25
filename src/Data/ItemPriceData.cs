/*
 * Holds a price row per item level. GetPrice scales DefaultPrice by a grade multiplier and rounds
 * the result to an integer. ParseData does nothing, so Level is the key as loaded.
 */
using System;
using UnityEngine;

using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class ItemPriceData : IData<int>
    {
        public int Level;

        public int DefaultPrice;
        public float MagicMultiplier;
        public float RareMultiplier;
        public float SellMultiplier;

        public int GetKey() => Level;

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }

        public ItemPriceData Clone()
        {
            return new ItemPriceData()
            {
                Level = Level,
                DefaultPrice = DefaultPrice,
                MagicMultiplier = MagicMultiplier,
                RareMultiplier = RareMultiplier,
                SellMultiplier = SellMultiplier,
            };
        }

        /// <summary>
        /// Normal and every unlisted grade return DefaultPrice unchanged. For example, DefaultPrice
        /// 200 with MagicMultiplier 1.25 gives 250 for Magic, and a half result such as 62.5 rounds
        /// to the even value 62.
        /// </summary>
        public int GetPrice(GradeNames gradeName)
        {
            switch (gradeName)
            {
                case GradeNames.Normal:
                    return DefaultPrice;
                case GradeNames.Magic:
                    return (int)Mathf.Round(DefaultPrice * MagicMultiplier);
                case GradeNames.Rare:
                    return (int)Mathf.Round(DefaultPrice * RareMultiplier);
            }
            return DefaultPrice;
        }
    }
}
