namespace ObmeRix.Data
{
    /// <summary>
    /// Named operator values that the assets compare against. None is the value of an operator
    /// that is not set, which is neither And nor Or.
    /// </summary>
    public static class TSOperatorType
    {
        public const ConditionalOperators None = ConditionalOperators.None;
    }
}
