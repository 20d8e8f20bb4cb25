namespace ObmeRix.Stage
{
    /// <summary>
    /// Area members are grouped by episode in order; values are implicit, so inserting a new area
    /// before the end renumbers every area after it.
    /// </summary>
    public enum AreaNames
    {
        None,                           // 없음

        /// <summary>
        /// Prologue is 1, directly after None.
        /// </summary>
        Prologue,                       // 에피1) 프롤로그
        Lothguard,                      // 에피1) 로스가드 성곽

        Cliffshire,                     // 에피1) 클리프셔 마을
        GallatinForest,                 // 에피1) 갤라틴 숲
        WitheredForestOfSpirit,         // 에피1) 시든 영혼의숲
        GallatinCave,                   // 에피1) 갤라틴 동굴
        StolenMonastery,                // 에피1) 탈취된 수도원
        DeepForestCemetery,             // 에피1) 깊은 숲속의 묘지
        TempleOfLight,                  // 에피1) 빛의 성전
        BlackPlateau,                   // 에피1) 검은 대평원
        DarknessGraveyard,              // 에피1) 어둠의 무덤

        /// <summary>
        /// Episode 2 areas start after DarknessGraveyard; Desert_Entrance and Kurum share names
        /// with StageNames members but belong to a different enum with different values.
        /// </summary>
        Desert_Entrance,                // 에피2) [사막]입군소
        Kurum,                          // 에피2) 쿠룸
        MobDesert,                      // 에피2) 황량한 사막
        CantusaOasis,                   // 에피2) 칸투사의 오아시스
        RuinedCityOfBeckera,            // 에피2) 폐허가 된 베케라 도시
        MariamsUndergroundDungeon,      // 에피2) 마리암의 지하 던전
        PerhuKhanPrison,                // 에피2) 페르후칸의 감옥
        AbandonedTomb,                  // 에피2) 버려진 무덤

        /// <summary>
        /// Luan is the last member, so a new area added after it leaves earlier values unchanged.
        /// </summary>
        Luan,                           // 에피3) 루안
    }
}
