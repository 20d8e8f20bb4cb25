namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Relic synergies as the skill panels compare a skill's SynergyName.
    /// </summary>
    public static class SynergyNames
    {
        /// <summary>
        /// A skill that belongs to no relic synergy.
        /// </summary>
        public const RelicSynergyNames None = RelicSynergyNames.None;
    }
}
