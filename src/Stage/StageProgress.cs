namespace ObmeRix.Stage
{
    /// <summary>
    /// Progress moves None, then Completed, then Rewarded, so a greater value means a later step.
    /// </summary>
    public enum StageProgress
    {
        None,           // 진행 전

        Completed,      // 몬스터 처치, 보상 UI 활성화
        Rewarded,       // 획득한 보상 인벤토리에 지급
    }
}
