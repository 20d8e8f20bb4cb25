/// <summary>
/// Holds layer numbers as compile-time constants and, in the nested Mask class, the matching
/// single-bit masks, so code can use an index where one layer is set and a bit mask where layers
/// are filtered. Each mask is 1 shifted left by its layer's index, so the two lists must change
/// together.
/// </summary>
public static class TSLayers
{
    #region Layers
    public const int Default = 0;
    public const int TransparentFX = 1;
    public const int Ignore_Raycast = 2;
    /// <summary>
    /// Index 3 is skipped, as are 27 and 31; Water stays on Unity's built-in layer 4.
    /// </summary>
    public const int Water = 4;
    public const int UI = 5;
    public const int Background = 6;
    public const int Foreground = 7;
    public const int Platforms = 8;
    public const int OneWayPlatforms = 9;
    public const int MidHeightOneWayPlatforms = 10;
    public const int MovingPlatforms = 11;
    public const int MovingOneWayPlatforms = 12;
    public const int MovingObjects = 13;
    public const int Volumes = 14;
    public const int Pushables = 15;
    public const int Ladders = 16;
    public const int Stairs = 17;
    public const int Ledge = 18;
    public const int Player = 19;
    public const int Enemies = 20;
    public const int Friendlies = 21;
    public const int Projectiles = 22;
    public const int InteractionObject = 23;
    public const int DropObject = 24;
    public const int Detectable = 25;
    public const int Breakable = 26;
    /// <summary>
    /// Minimap has no entry in Mask, so a mask for it must be built as 1 &lt;&lt; Minimap.
    /// </summary>
    public const int Minimap = 28;
    public const int Ground = 29;
    public const int Guard = 30;
    
    #endregion
    public static class Mask
    {
        #region Raw
        public const int Default = 1 << 0;
        public const int TransparentFX = 1 << 1;
        public const int Ignore_Raycast = 1 << 2;
        public const int Water = 1 << 4;
        public const int UI = 1 << 5;
        public const int Background = 1 << 6;
        public const int Foreground = 1 << 7;
        public const int Platforms = 1 << 8;
        public const int OneWayPlatforms = 1 << 9;
        public const int MidHeightOneWayPlatforms = 1 << 10;
        public const int MovingPlatforms = 1 << 11;
        public const int MovingOneWayPlatforms = 1 << 12;
        public const int MovingObjects = 1 << 13;
        public const int Volumes = 1 << 14;
        public const int Pushables = 1 << 15;
        public const int Ladders = 1 << 16;
        public const int Stairs = 1 << 17;
        public const int Ledge = 1 << 18;
        public const int Player = 1 << 19;
        public const int Enemies = 1 << 20;
        public const int Friendlies = 1 << 21;
        public const int Projectiles = 1 << 22;
        public const int InteractionObject = 1 << 23;
        public const int DropObject = 1 << 24;
        public const int Detectable = 1 << 25;
        public const int Breakable = 1 << 26;
        public const int Ground = 1 << 29;
        public const int Guard = 1 << 30;
        
        /// <summary>
        /// A static field rather than const, so it can be reassigned at run time and cannot appear
        /// where a constant is required. It sets bits 8, 9, 11 and 29: 256 | 512 | 2048 | 536870912
        /// = 536873728; moving one-way and mid-height one-way platforms are not included.
        /// </summary>
        public static int Obstacles = Platforms
                                      | OneWayPlatforms
                                      | MovingPlatforms
                                      | Ground;
        #endregion
    }
}
