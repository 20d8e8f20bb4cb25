// Stand-in for UnityEngine.SpriteMaskInteraction (Unity engine): how a SpriteRenderer reacts to sprite masks.
namespace UnityEngine
{
    public enum SpriteMaskInteraction
    {
        None = 0,
        VisibleInsideMask = 1,
        VisibleOutsideMask = 2,
    }
}
