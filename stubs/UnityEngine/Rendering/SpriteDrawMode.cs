// Stand-in for UnityEngine.SpriteDrawMode (Unity engine): how a SpriteRenderer fills its size.
namespace UnityEngine
{
    public enum SpriteDrawMode
    {
        Simple = 0,
        Sliced = 1,
        Tiled = 2,
    }
}
