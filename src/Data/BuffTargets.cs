namespace ObmeRix.Data
{
    /// <summary>
    /// Who a buff is given to. None is 0 and is reported as an unset asset field.
    /// </summary>
    public enum BuffTargets
    {
        None = 0,

        Owner,      // 버프를 건 캐릭터 자신
    }
}
