namespace ObmeRix.UserInterface
{
    /// <summary>
    /// None is 0; damage kinds come first, then resource gains, then reward and alert kinds.
    /// </summary>
    public enum UIFloatyMoveNames
    {
        None,

        /// <summary>
        /// Each damage kind has a plain and a critical member next to it.
        /// </summary>
        Physical,               // 물리 데미지
        PhysicalCritical,       // 물리 치명타 데미지
        Magical,                // 마법 데미지
        MagicalCritical,        // 마법 치명타 데미지
        Bleeding,               // 출혈
        Burning,                // 화상
        Poisoning,              // 중독
        /// <summary>
        /// HealLife through RestoreEnery name one resource each.
        /// </summary>
        HealLife,               // 치유
        RestoreMana,            // 회복
        RestoreBerserk,         // 각성
        RestoreEnery,           // 체력
        PlayerDamaged,          // 플레이어 피해
        Content,                // 보상
        StateEffect,            // 상태효과
        /// <summary>
        /// Gold, MagicStone and RubyKey match the ItemDropTypes currency members by name but not by
        /// value.
        /// </summary>
        Gold,                   // 골드 획득
        MagicStone,             // 마법석 획득
        RubyKey,                // 루비 열쇠 획득
        Warning,                // 경고
        Execution,              // 처형
    }
}
