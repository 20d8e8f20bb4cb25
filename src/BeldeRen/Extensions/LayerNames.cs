namespace BeldeRen.Extensions
{
    /// <summary>
    /// Unity layer indices by name (0 to 31), the same numbers as TSLayers. Dialogue sits on a
    /// layer TSLayers leaves free.
    /// </summary>
    public enum LayerNames
    {
        Interaction = 23,
        Dialogue = 27,
    }
}
