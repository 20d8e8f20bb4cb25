/*
 * Links an option attribute type to the stats it includes. ParseData derives TID from
 * AttributeType and parses IncludeStats_ into the IncludeStats array. Before parsing, the array is
 * a one-element placeholder.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Sirenix.OdinInspector;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class OptionAttributeData : IData<int>
    {
        public int TID;
        public ItemOptionAttributeTypes AttributeType;

        public StatNames[] IncludeStats;
        public string IncludeStats_;

        public OptionAttributeData()
        {
            IncludeStats = new StatNames[1];
        }

        public int GetKey() => TID;

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(AttributeType);

            // The one-element array passed as the second argument has the same shape the
            // constructor sets up.
            IncludeStats = DataConverter.ToEnumArray(IncludeStats_, new StatNames[1]);
        }

        public void OnLoadData()
        {
        }

        public OptionAttributeData Clone()
        {
            return new OptionAttributeData()
            {
                TID = TID,
                AttributeType = AttributeType,
                IncludeStats = IncludeStats,
            };
        }
    }
}
