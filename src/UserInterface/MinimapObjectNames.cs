namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 미니맵 오브젝트 이름
    /// </summary>
    public enum MinimapObjectNames
    {
        /// <summary>
        /// None is 0; the quest icons follow the general objects.
        /// </summary>
        None,

        Player,
        Enemy,
        Entrance,       // 출입구 아이콘
        NPC,
        Interaction,

        /// <summary>
        /// Quest is a general member placed before the four specific quest icons.
        /// </summary>
        Quest,
        MainQuest,      // 메인 퀘스트 아이콘
        SubQuest,       // 서브 퀘스트 아이콘
        RequiredQuest,  // 필수 퀘스트 아이콘
        HuntingQuest,   // 현상수배 퀘스트 아이콘

        MovingPlaform,  // 이동형 지형

        /// <summary>
        /// Range and Arrow are used for both the player and monsters, per their notes.
        /// </summary>
        WayPoint,       // 아이콘 - 모닥불
        Range,          // 플레이어, 몬스터
        Arrow,          // 플레이어, 몬스터

        Boss,
    }
}
