namespace ObmeRix.UserInterface
{
    /// <summary>
    /// None is 0; the three descriptions take 1 to 3.
    /// </summary>
    public enum DescriptionNames
    {
        None,

        PromotionClass,         // 전직가능
        WorldMapReset,          // 월드맵 조각내기
        ResetAllSkill,          // 전체 스킬 초기화
    }
}
