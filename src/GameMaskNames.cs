/// <summary>
/// Mirrors most TSLayers layer indices as enum members, so each member's integer value is the layer
/// index itself and not a mask bit: Player is 19, not 1 &lt;&lt; 19. Minimap, Ground and Guard have
/// no members here, and the values jump from 2 to 4 because TSLayers has no layer 3.
/// </summary>
public enum GameMaskNames
{
    #region Layers
    Default = TSLayers.Default,
    TransparentFX = TSLayers.TransparentFX,
    Ignore_Raycast = TSLayers.Ignore_Raycast,
    Water = TSLayers.Water,
    UI = TSLayers.UI,
    Background = TSLayers.Background,
    Foreground = TSLayers.Foreground,
    Platforms = TSLayers.Platforms,
    OneWayPlatforms = TSLayers.OneWayPlatforms,
    MidHeightOneWayPlatforms = TSLayers.MidHeightOneWayPlatforms,
    MovingPlatforms = TSLayers.MovingPlatforms,
    MovingOneWayPlatforms = TSLayers.MovingOneWayPlatforms,
    MovingObjects = TSLayers.MovingObjects,
    Volumes = TSLayers.Volumes,
    Pushables = TSLayers.Pushables,
    Ladders = TSLayers.Ladders,
    Stairs = TSLayers.Stairs,
    Ledge = TSLayers.Ledge,
    Player = TSLayers.Player,
    Enemies = TSLayers.Enemies,
    Friendlies = TSLayers.Friendlies,
    Projectiles = TSLayers.Projectiles,
    InteractionObject = TSLayers.InteractionObject,
    DropObject = TSLayers.DropObject,
    Detectable = TSLayers.Detectable,
    Breakable = TSLayers.Breakable,
    #endregion
}
