namespace ObmeRix
{
    /// <summary>
    /// 버프 상태 종류
    /// </summary>
    public enum BuffStates
    {
        /// <summary>
        /// Move is 0, so a field left unset reads as Move, not as no state.
        /// </summary>
        Move = 0,
        NormalAttack = 1,
        SkillAttack = 2,
        Damageable = 3,
        StateEffect = 4,
        CrowdControl = 5,
    }
}
