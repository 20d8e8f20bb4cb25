/*
 * Maps an item option attribute type to the stats it includes, read from a data row whose stat
 * list arrives as the IncludeStats_ string. ParseData derives both the key and the stat array, so
 * GetKey gives a parsed value only after it runs.
 */
using System;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class PlayerStatCategoryData : IData<int>
    {
        public int        TID;
        public ItemOptionAttributeTypes AttributeType;
        public StatNames[] IncludeStats;
        public string      IncludeStats_;


        public PlayerStatCategoryData()
        {
            IncludeStats = new StatNames[1];
        }


        public int GetKey()
        {
            return TID;
        }


        public void ParseData()
        {
            // The key is the attribute type's integer value, so two rows with the same attribute
            // share a key.
            TID = BitConvert.Enum32ToInt<ItemOptionAttributeTypes>(AttributeType);

            IncludeStats = DataConverter.ToEnumArray(IncludeStats_, new[] { StatNames.None });
        }


        public void OnLoadData() { }


        public PlayerStatCategoryData Clone()
        {
            var clone = new PlayerStatCategoryData
            {
                TID = TID,
                AttributeType = AttributeType,
                IncludeStats = IncludeStats,
            };

            return clone;
        }
    }
}
