namespace ObmeRix
{
    /// <summary> UI 연출 이펙트 이름 </summary>
    public enum UIAnimationEffectNames
    {
        None = 0,
        /// <summary>
        /// This is the only effect besides None and has the value 1. New effects go after it.
        /// </summary>
        ActivateCommend,    // 커멘드 활성화
    }
}
