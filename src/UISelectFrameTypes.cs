/*
 * Selection frame styles for normal, rune, and blacksmith craft or salvage.
 */
namespace ObmeRix
{
    public enum UISelectFrameTypes
    {
        None,
        Normal,
        Rune,
        BlacksmithCraft,
        BlacksmithSalvage,
    }
}
