namespace ObmeRix.Stage
{
    /// <summary>
    /// None is 0; Prologue, OutgameResurrection and OutgameVillage take 1 to 3, so the in-game
    /// kinds start at 4.
    /// </summary>
    public enum MapTypes
    {
        None,

        Prologue,   // 에피소드1 프롤로그 전용
        OutgameResurrection,    // 아웃게임 부활 전용
        OutgameVillage,         // 아웃게임 전용

        /// <code>
        /// (구현) 캠프
        ///  - 캐릭터 선택후 입장함.
        ///  - 재입장 시 최초에 설정한 위치에 설정된 방향으로 등장
        ///  - 도전 가능 시간이 있음 => 매퍼에서 설정
        ///  - 직업에 따라 클리어시 획득하는 재화등이 다름 => 매퍼에서 설정
        /// </code>
        IngameCamp,

        /// <summary>
        /// (구현) 맵 종류  필드
        ///  - 입장시 지형지물이 아직 소멸하지 않았다면 그대로 유지한다.
        ///  - 재입장시 최초에 설정한 위치에 설정된 방향으로 등장
        /// </summary>
        IngameBattle,

        /// <summary>
        /// (구현)
        ///  채집 / 수확 / 건축요소 등이 있는 공간
        /// 2024-09-02 적용보류
        /// </summary>
        IngameEvent,

        /// <summary>
        /// IngameBoss is the last member, value 8.
        /// </summary>
        IngameBoss,

        Talmevia,
        Edmea,
        Chiron,
        RootOfTulev,
    }
}
