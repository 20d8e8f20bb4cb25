/*
 * Describes an NPC trade popup: its tabs, the item level range, the highest grade and a count
 * limit. ParseData derives TID from NPCName and parses TradeTabs_ into TradeTabs, so both depend
 * on parsing before use.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Sirenix.OdinInspector;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class NPCTradePopupData : IData<int>
    {
        public int TID;

        public NPCNames NPCName;

        public ToggleSlotTypes[] TradeTabs;

        public int MinItemLevel;

        public int MaxItemLevel;

        public GradeNames MaxGrade;

        public int MaxCount;

        public string TradeTabs_;

        public int GetKey() => TID;

        public NPCTradePopupData()
        {
            // A one-element array keeps TradeTabs non-null before ParseData replaces it.
            TradeTabs = new ToggleSlotTypes[1];
        }

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(NPCName);
            TradeTabs = DataConverter.ToEnumArray(TradeTabs_, new ToggleSlotTypes[1]);
        }

        public void OnLoadData()
        {
        }

        /// <summary>
        /// TradeTabs is shared with the original by reference. TradeTabs_ is not copied.
        /// </summary>
        public NPCTradePopupData Clone()
        {
            return new NPCTradePopupData()
            {
                TID = TID,
                NPCName = NPCName,
                MinItemLevel = MinItemLevel,
                MaxItemLevel = MaxItemLevel,
                TradeTabs = TradeTabs,
                MaxGrade = MaxGrade,
                MaxCount = MaxCount,
            };
        }
    }
}
