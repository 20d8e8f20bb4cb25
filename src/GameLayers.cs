namespace ObmeRix
{
    /// <summary>
    /// Character layers as Unity layer indices, the same numbers as TSLayers.
    /// </summary>
    public enum GameLayers
    {
        Monster = TSLayers.Enemies,
        Ally = TSLayers.Friendlies,
    }
}
