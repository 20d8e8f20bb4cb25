namespace ObmeRix
{
    /// <summary>
    /// 캐릭터의 스타일(몬스터)
    /// </summary>
    public enum CharacterStyles
    {
        None = 0,

        Assassin,       // 암살자 : Assassin
        Fighter,        // 전사 :  Fighter
        Mage,           // 마법사 : Mage
        Markman,        // 궁수 : Markman
        Supports,       // 지원형 : Supports
        Tank,           // 근거리형 : Tank
        Giant,          // 거대형 : Giant
        Flying,         // 비행형 : Flying

        /// <summary>
        /// Elite styles equal the base style plus 8, and boss styles the base plus 16. For example,
        /// Fighter is 2, EliteFighter 10 and BossFighter 18. Adding a base style shifts every elite
        /// and boss value.
        /// </summary>
        EliteAssassin,  // 정예 암살자
        EliteFighter,   // 정예 전사
        EliteMage,      // 정예 마법사
        EliteMarkman,   // 정예 궁수
        EliteSupports,  // 정예 지원형
        EliteTank,      // 정예 근거리형
        EliteGiant,     // 정예 거대형
        EliteFlying,    // 정예 비행형  

        BossAssassin,   // 보스 암살자
        BossFighter,    // 보스 전사
        BossMage,       // 보스 마법사
        BossMarkman,    // 보스 궁수
        BossSupports,   // 보스 지원형
        BossTank,       // 보스 근거리형
        BossGiant,      // 보스 거대형
        BossFlying,     // 보스 비행형   
    }
}
