namespace ObmeRix
{
    /// <summary>
    /// Collision layers as Unity layer indices, the same numbers as TSLayers.
    /// </summary>
    public enum CollisionLayer
    {
        Player = TSLayers.Player,
    }
}
