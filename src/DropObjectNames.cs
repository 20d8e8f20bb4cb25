namespace ObmeRix
{
    /// <summary>
    /// 드롭 오브젝트 종류
    /// </summary>
    public enum DropObjectNames
    {
        None = 0,

        /// <summary>
        /// Gold 1 and MagicStone 2 line up with CurrencyNames. Potion here is 9, not
        /// ConsumableTypes.Potion (2).
        /// </summary>
        Gold,           // 금화
        MagicStone,     // 마석
        Obsidian,       // 흑요석
        Consumable,     // 소모품
        Equipment,      // 장비
        Quest,          // 퀘스트
        Relic,          // 유산
        Rune,           // 룬
        Potion,         // 물약
        Core,           // 코어

        BronzeCoin,
        SilverCoin,
    }
}
