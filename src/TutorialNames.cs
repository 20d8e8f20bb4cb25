namespace ObmeRix
{
    /// <summary> 튜토리얼 이름 </summary>
    public enum TutorialNames
    {
        None = 0,

        // Battle
        Potion,         // 포션
        Battle,         // 전투
        Equipment,      // 장비
        Reward,         // 보상
        SkillTree,      // 스킬 트리
        Artifact,       // 유물

        /// <summary>
        /// DownJump continues as 7 after Artifact at 6, despite the blank line and the lack of a
        /// group comment.
        /// </summary>
        DownJump,       // 아래 점프
        Interact,       // 상호작용
        Attack,         // 공격
        DoubleJump,     // 이중 점프
    }
}
