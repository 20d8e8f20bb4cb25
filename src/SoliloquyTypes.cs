namespace ObmeRix
{
    /// <summary>
    /// Lines the player character says to itself (UIManager.SpawnSoliloquy). Each member's text is
    /// read with StringGetter under the key "SoliloquyTypes_&lt;Member&gt;".
    /// </summary>
    public enum SoliloquyTypes
    {
        LackOfGold,                     // 골드 부족
        LackOfMagicStone,               // 마법석 부족
        LackOfPotion,                   // 물약 부족
        LackHealingPotion,              // 회복 물약 부족
        FullPotion,                     // 물약이 가득 참
        InventoryBagFull,               // 가방이 가득 참
        TakedItem,                      // 이미 획득한 아이템
        RequiredKey,                    // 열쇠 필요
        CanNotUsedYet,                  // 아직 사용할 수 없음
        LockGradeEngraving,             // 각인할 수 없는 등급
        NotUseRunewordEuipmentType,     // 룬워드를 쓸 수 없는 장비 종류
        OnlytRunewordGrade,             // 룬워드 등급 전용
        NotAreaInformation,             // 지역 정보 없음
        OnlyMoveToNextStage,            // 다음 스테이지로만 이동 가능
    }
}
