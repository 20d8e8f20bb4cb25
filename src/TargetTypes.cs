namespace ObmeRix
{

    /// <summary> 상태 효과 대상 </summary>
    public enum TargetTypes
    {
        /// <summary>
        /// An unset target holds None, which is 0. Ally is 1 and Enemy is 2.
        /// </summary>
        None = 0,
        Ally,       // 아군
        Enemy,      // 적
    }
}
