namespace ObmeRix.UserInterface
{
    /// <summary>
    /// NPC kinds as the minimap reads them from NPCData.Type.
    /// </summary>
    public static class NPCTypes
    {
        /// <summary>
        /// An NPC with no use (no minimap icon).
        /// </summary>
        public const InteractionObjectUseTypes None = InteractionObjectUseTypes.None;
    }
}
