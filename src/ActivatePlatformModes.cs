namespace ObmeRix
{
    /// <summary>
    /// How a MovingPlatform starts moving: never, on its own, when the player steps on it, or
    /// on the player's input while standing on it.
    /// </summary>
    public enum ActivatePlatformModes
    {
        None = 0,

        Auto,
        EnterPlayer,
        InputPlayer,
    }
}
