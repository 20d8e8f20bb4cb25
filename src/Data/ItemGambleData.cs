/*
 * Holds gambling chances for normal, magic and rare results, plus a price, keyed by Level. The row
 * is used as loaded, because ParseData and OnLoadData do nothing.
 */
using System;
using UnityEngine;

using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class ItemGambleData : IData<int>
    {
        public int Level;
        public float RareChance;
        public float MagicChance;
        public float NormalChance;
        public int Price;

        public int GetKey() => Level;

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }

        public ItemGambleData Clone()
        {
            return new ItemGambleData()
            {
                Level = Level,
                RareChance = RareChance,
                MagicChance = MagicChance,
                NormalChance = NormalChance,
                Price = Price,
            };
        }
    }
}
