namespace ObmeRix.UserInterface
{
    /// <summary> 슬롯 타입 </summary>
    public enum SlotTypes
    {
        /// <summary>
        /// None is 0; the nine slot kinds run 1 to 9 in order.
        /// </summary>
        None,

        /// <summary> 인벤토리 가방 슬롯 </summary>
        Bag,
        /// <summary> 인벤토리 유물 슬롯 </summary>
        Relic,
        /// <summary> 인벤토리 착용 슬롯 </summary>
        Equipment,
        /// <summary> 인벤토리 거래 슬롯 </summary>
        Trade,

        /// <summary> 판매 슬롯 </summary>
        Sell,
        /// <summary> 강화 슬롯 </summary>
        Upgrade,
        /// <summary> 각인 슬롯 </summary>
        Engraving,
        /// <summary> 칼 사용 슬롯 </summary>
        BookOfRunes,
        /// <summary> 첨부 슬롯(보관소 연출) </summary>
        Storage,
    }
}
