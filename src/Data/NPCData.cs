/*
 * Describes an NPC row with its interaction type, the popup it opens and its reroll cost settings.
 * ParseData derives TID from Name, so GetKey is meaningful only after parsing.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class NPCData : IData<int>
    {
        public int TID;
        public NPCNames Name;
        public InteractionObjectUseTypes Type;
        public UserInterface.UIPopupNames PopupName;
        public CurrencyNames RerollCurrency;
        public float RerollPrice;
        public float RerollPriceMuliplierByCount;

        public int GetKey() => TID;

        public void ParseData()
        {
            // The key comes from the enum value through BitConvert.Enum32ToInt, so two rows with
            // the same Name collide.
            TID = BitConvert.Enum32ToInt(Name);
        }

        public void OnLoadData()
        {
        }

        public NPCData Clone()
        {
            return new NPCData()
            {
                TID = TID,
                Name = Name,
                Type = Type,
                PopupName = PopupName,
                RerollCurrency = RerollCurrency,
                RerollPrice = RerollPrice,
                RerollPriceMuliplierByCount = RerollPriceMuliplierByCount,
            };
        }
    }
}
