/*
 * Holds one rolled stat option of an item: its stat, its main or sub type, its allowed range, its
 * starting value and its current value. The enum fields are NonSerialized and mirrored by string
 * fields, so after loading, OnLoadGameData has to run before Name or Type can be relied on.
 */
using System;
using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// 아이템 보유 옵션 정보
    /// </summary>
    [Serializable]
    public class ItemOption
    {
        [NonSerialized] public StatNames Name;       //보유 옵션 명
        public string NameString; //보유 옵션 명
        [NonSerialized] public ItemOptionTypes Type; //보유 옵션 타입(주, 보조)
        public string TypeString; //보유 옵션 타입(주, 보조)
        public float MinValue;    //보유 옵션 최소치
        public float MaxValue;    //보유 옵션 최대치
        public float DefulatValue;
        public float Value;      //보유 옵션 수치

        public ItemOption() { }

        public ItemOption(StatNames name, ItemOptionTypes type, float minValue, float maxValue, float value)
        {
            this.Name      = name;
            this.NameString = name.ToString();
            this.Type      = type;
            this.TypeString = type.ToString();
            this.MinValue  = minValue;
            this.MaxValue  = maxValue;
            this.DefulatValue  = value;
            this.Value     = value;
        }

        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo<StatNames>(ref Name, NameString, false);
            TSEnumEx.ConvertTo<ItemOptionTypes>(ref Type, TypeString, false);
        }

        /// <summary>
        /// The clone's DefulatValue is set from the source's current Value, not from its
        /// DefulatValue. Copy, by contrast, copies DefulatValue across as it is.
        /// </summary>
        public ItemOption Clone()
        {
            return new ItemOption(Name, Type, MinValue, MaxValue, Value);
        }

        /// <summary>
        /// The string fields are rebuilt from the copied enums rather than taken from the source's
        /// strings.
        /// </summary>
        public void Copy(ItemOption itemOption)
        {
            Name = itemOption.Name;
            NameString = itemOption.Name.ToString();
            Type  = itemOption.Type;
            TypeString = itemOption.Type.ToString();
            MinValue  = itemOption.MinValue;
            MaxValue  = itemOption.MaxValue;
            DefulatValue  = itemOption.DefulatValue;
            Value = itemOption.Value;
        }
    }
}
