namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Shortcut contexts are grouped by where the item sits: inventory, NPC, sale, then engraving,
    /// rune book and storage.
    /// </summary>
    public enum ItemDetailsShortcutTypes
    {
        None,

        Bag,                    // 인벤
        Equiped,                // 착용
        Craft,                  // 제작
        UpgradeByInventory,     // 인벤 강화

        /// <summary>
        /// UpgradeByNPC and ShopItem are the NPC-side contexts.
        /// </summary>
        UpgradeByNPC,           // NPC 강화
        ShopItem,               // NPC 상점

        SellByInventoryBag,     // 인벤 판매
        SellByNPC,              // NPC 판매

        /// <summary>
        /// EngravingByInventory through Storage are 9 to 13.
        /// </summary>
        EngravingByInventory,   // 인벤 각인
        BookOfRunesByInventory, // 인벤 룬 박기
        BookOfRunesByBook,      // 룬북 Book Of Runes (Rune Engraving / Script Of Naming)
        StorageByInventory,     // 인벤 보관소
        Storage,                // 보관소 (Stash)
    }
}
