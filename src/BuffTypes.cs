namespace ObmeRix
{
    /// <summary>
    /// 버프 종류
    /// </summary>
    public enum BuffTypes
    {
        /// <summary>
        /// None is 0. InstantDamage through Immune follow as 1 to 10 in declaration order, with
        /// blank lines adding no gaps.
        /// </summary>
        None = 0,

        /// <summary>즉시 피해</summary>
        InstantDamage,

        /// <summary>즉시 회복</summary>
        InstantHeal,

        /// <summary>즉시 자원 회복</summary>
        InstantRestore,

        /// <summary>지속된 체력 회복</summary>
        HealOverTime,

        /// <summary>지속된 자원 회복</summary>
        RestoreOverTime,


        /// <summary>수치 변경</summary>
        Stat,

        /// <summary>상태 변경 : 속도</summary>
        StateEffect,


        /// <summary>단계</summary>
        IntervalLevel,

        /// <summary>발동</summary>
        Trigger,



        /// <summary>면역</summary>
        Immune,
    }
}
