namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Shared vital values the HUD compares against.
    /// </summary>
    public static class CommonVital
    {
        /// <summary>
        /// A skill that consumes no life or resource.
        /// </summary>
        public const VitalConsumeTypes None = VitalConsumeTypes.None;
    }
}
