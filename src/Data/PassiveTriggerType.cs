namespace ObmeRix.Data
{
    /// <summary>
    /// Named trigger values that the passive assets compare against. None is the value of a
    /// passive whose trigger is not set.
    /// </summary>
    public static class PassiveTriggerType
    {
        public const PassiveTriggers None = PassiveTriggers.None;
    }
}
