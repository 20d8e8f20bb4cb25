namespace ObmeRix
{
    /// <summary>
    /// 드롭 생성자 종류
    /// </summary>
    public enum DropSpawnerNames
    {
        None = 0,

        /// <summary>
        /// Monster, EliteMonster and BossMonster are 1 to 3 in rank order.
        /// </summary>
        Monster,            // 몬스터
        EliteMonster,       // 정예 몬스터
        BossMonster,        // 보스 몬스터
        BossCore,           // 보스 코어
        TreasureBox,        // 보물 상자
        RubyBox,            // 루비 상자
        TrialsBox,          // 시련 상자
        CursedBox,          // 저주받은 상자
        RewardBox,          // 보상 상자
        AdvanceRewardBox,   // 상급 보상 상자
        /// <summary>
        /// The shops follow the boxes as 11 to 14, so inserting a box before them renumbers every
        /// shop.
        /// </summary>
        EquipmentShop,      // 장비 상점
        AccessoryShop,      // 장신구 상점
        GeneralShop,        // 일반 상점
        RelicShop,          // 유산 상점
    }
}
