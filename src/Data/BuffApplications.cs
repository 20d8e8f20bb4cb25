namespace ObmeRix.Data
{
    /// <summary>
    /// What happens when a buff that is already active is added again. None is 0 and is reported
    /// as an unset asset field.
    /// </summary>
    public enum BuffApplications
    {
        None = 0,

        Refresh,    // 지속시간과 레벨을 갱신
        Stack,      // 스택을 쌓고 지속시간을 갱신
    }
}
