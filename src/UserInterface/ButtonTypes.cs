namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Button kinds are grouped by screen; values are implicit, so inserting a member renumbers
    /// every later one.
    /// </summary>
    public enum ButtonTypes
    {
        None,

        /// <summary>
        /// WorldReset and WayPointTravel are the world map actions, 1 and 2.
        /// </summary>
        WorldReset,                 // 월드맵 초기화
        WayPointTravel,             // 웨이포인트 워프

        SkillTreeChangeUp,          // 종속된 직업 스킬 버튼
        SkillTreeChangeDown,

        /// <summary>
        /// The four unique relic buttons are named for screen corners: left up, left down, right up
        /// and right down.
        /// </summary>
        InvenNormalRelic,           // 인벤 일반 유물 버튼
        InvenUniqueRelicLeftUp,     // 인벤 고유 유물 버튼 왼쪽 위
        InvenUniqueRelicLeftDown,   // 인벤 고유 유물 버튼 왼쪽 아래
        InvenUniqueRelicRightUp,    // 인벤 고유 유물 버튼 오른쪽 위
        InvenUniqueRelicRightDown,  // 인벤 고유 유물 버튼 오른쪽 아래

        /// <summary>
        /// HUD buttons run HUDInventory through HUDWorldMap in a row.
        /// </summary>
        HUDInventory,               // HUD 인벤토리 버튼
        HUDSkillTree,               // HUD 스킬트리 버튼
        HUDStatus,                  // HUD 스테이터스 버튼
        HUDSetting,                 // HUD 설정 버튼
        HUDWorldMap,                // HUD 월드맵 아이콘

        InventoryStatusDetails,
        StatusDetailsClose,

        PopupCancel,                // 팝업창 버튼

        /// <summary>
        /// Craft costs rune pieces and magic stones according to its note.
        /// </summary>
        Craft,                      // 제작 버튼: 룬 조각, 마법석 소비
        InvenRuneBook,              // 인벤 룬 책 버튼
        InvenSort,                  // 인벤 정렬 버튼
        /// <summary>
        /// CraftAllDismantle and CraftDismantle have the same note, but they are separate values.
        /// </summary>
        CraftAllDismantle,          // 분해 버튼
        CraftDismantle,             // 분해 버튼
        CraftCombine,               // 조합 버튼: 조각모음, 강화용석, 조각의 심장
        CraftRunewordScroll,        // 제작 버튼: 룬워드 주문서

        /// <summary>
        /// Blacksmith and caution popup buttons sit between the craft buttons and RemainingPoint.
        /// </summary>
        BlacksmithCraftCategory,    // 대장간: 제작 카테고리
        BlacksmithSalvageItemType,  // 대장간: 재련 아이템 유형
        BlacksmithSalvageInventory, // 대장간: 재련 인벤토리
        CautionContinue,            // 주의 팝업창: 계속하기
        CautionCancel,              // 주의 팝업창: 취소
        CategoryScrollbar,          // 스크롤바

        RemainingPoint,             // 남은 포인트 버튼

        Enchant,                    // 강화 버튼

        /// <summary>
        /// DetailsOpen and DetailsClose are last, so new members go after them to keep earlier
        /// values.
        /// </summary>
        DetailsOpen,
        DetailsClose,
    }
}
