namespace ObmeRix
{
    /// <summary>
    /// 버프 타겟 종류
    /// </summary>
    public enum BuffTargetTypes
    {
        /// <summary>
        /// None is 0 by position; Owner is 1 and Target is 2.
        /// </summary>
        None,       // 없음

        /// <summary>버프 혜택을 받는 대상 - 주인</summary>
        Owner,

        /// <summary>버프 혜택을 받는 대상</summary>
        Target,
    }
}
