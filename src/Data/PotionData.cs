/*
 * Describes a potion row: its level, its fixed, rate-based and instant healing values, and count
 * and price limits. ParseData derives TID from Name. All fields are value types, so Clone yields
 * an independent copy.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class PotionData : IData<int>
    {
        public int TID;

        public PotionNames Name;

        public int Level;

        public int FixedHealValue;

        /// <summary>
        /// Kept separate from FixedHealValue and InstantHealRate. This class stores all three and
        /// applies none of them.
        /// </summary>
        public float HealRate;

        public int HealDuration;

        public float InstantHealRate;

        public int MaxCount;

        public int Price;

        public int NextUpgradePrice;

        public int GetKey() => TID;

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);
        }

        public void OnLoadData()
        {
        }

        public PotionData Clone()
        {
            return new PotionData()
            {
                TID = TID,
                Name = Name,
                Level = Level,
                FixedHealValue = FixedHealValue,
                HealRate = HealRate,
                HealDuration = HealDuration,
                InstantHealRate = InstantHealRate,
                MaxCount = MaxCount,
                Price = Price,
                NextUpgradePrice = NextUpgradePrice,
            };
        }
    }
}
