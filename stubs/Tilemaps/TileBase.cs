// Stand-in for UnityEngine.Tilemaps.TileBase (Unity engine): base of the tile assets a Tilemap holds.
namespace UnityEngine.Tilemaps
{
    public abstract class TileBase : ScriptableObject
    {
    }
}
