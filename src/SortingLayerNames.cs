/*
 * Sorting layer names with every value pinned explicitly, 0 through 10, so moving a line keeps
 * each name's number.
 */
namespace ObmeRix
{
    public enum SortingLayerNames
    {
        // Bottom Layer
        Background = 0,
        Default = 1,
        Ladder = 2,

        MapObject = 3,
        MonsterCharacter = 4,
        PlayerCharacter = 5,

        DropObject = 6,
        Projectile = 7,
        Effect = 8,
        Foreground = 9,

        UI = 10,

        // Top Layer
    }
}
