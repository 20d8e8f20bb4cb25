namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Skill levels that a details panel reads a state description at.
    /// </summary>
    public static class StateLevels
    {
        /// <summary>
        /// The base description, before any level is learned.
        /// </summary>
        public const int Zero = 0;
    }
}
