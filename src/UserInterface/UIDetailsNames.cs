namespace ObmeRix.UserInterface
{
    /// <summary>
    /// There is no None member, so CharacterSkill is 0 and is what an unset value reads as.
    /// </summary>
    public enum UIDetailsNames
    {
        CharacterSkill,         // 캐릭터 스킬창 - 갈래길

        /// <summary>
        /// The ingame and inventory pairs for items, soul gems and prayers are separate values.
        /// </summary>
        IngameSkill,            // 인게임 스킬
        IngameItem,             // 인게임 아이템
        InventoryItem,          // 인벤 아이템
        RelicItem,              // 유물 아이템
        IngameRelic,            // 인게임 유물
        IngameFood,             // 인게임 - 음식
        IngameElixir,           // 인게임 - 영약
        IngameSoulGem,          // 인게임 - 혼석
        InventorySoulGem,       // 인벤 - 혼석
        IngamePrayers,          // 인게임 - 기도조각
        InventoryPrayers,       // 인벤 - 기도조각
        IngameRewardDefault,
        GambleItem,             // 도박
        RunewordScrollItem,     // 룬워드 아이템
        StoreAddItem,           // 상점 아이템
        DropItem,               // 드롭 아이템
        Status,                 // 스테이터스 창
        Description,            // 설명
        ClassPreview,
        Shortcut,               // ShortcutDetails

        /// <summary>
        /// Rune through StateEffect are the last group, so new members go after StateEffect.
        /// </summary>
        Rune,                   // 룬 아이템
        Default,                // 아스트라 에텔
        Essence,                //                장미 정수
        RelicSynergy,           //                유물 시너지
        StateEffect,            //                상태효과
    }
}
