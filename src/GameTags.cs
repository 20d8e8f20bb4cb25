/*
 * Tags numbered by position; Untagged is 0 and so the default, while None comes last at 11.
 */
namespace ObmeRix
{
    public enum GameTags
    {
        Untagged,
        LevelBounds,
        Music,
        Background,
        NoMask,
        Ground,
        Through,
        Ladder,
        Interaction,
        Character,
        Vital,

        None,
    }
}
