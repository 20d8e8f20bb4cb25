namespace ObmeRix.Data
{
    /// <summary>
    /// None is set to 0 explicitly; the rest count up from 1.
    /// </summary>
    public enum JumpTypes
    {
        None = 0,

        PlayerInput,
        Attack,                     // 공격
        Track,                      // 추적
        TargetPoint,                // 타겟 지점으로 이동
    }
}
