namespace ObmeRix
{
    /// <summary>
    /// Tabs and slot groups that a toggle (tab) selects in the inventory, storage, blacksmith,
    /// character and world-map windows.
    /// </summary>
    public enum ToggleSlotTypes
    {
        None = 0,

        Inventory,          // 소지품
        Equipment,          // 장비
        Rune,               // 룬
        Salvage,            // 분해
        Upgrade,            // 강화
        Storage1,           // 창고 1
        Storage2,           // 창고 2
        Storage3,           // 창고 3
        CharacterItem,      // 캐릭터 아이템
        CharacterSkill,     // 캐릭터 기술
        CharacterEssence,   // 캐릭터 정수
        Map,                // 지도
        Quest,              // 퀘스트
        EqipRelicSlot,      // 유물 장착 슬롯
        EqipJewelSlot1,     // 장신구 장착 슬롯 1
        EqipJewelSlot2,     // 장신구 장착 슬롯 2
    }
}
