// Stand-in for UnityEngine.Tilemaps.TilemapRenderer (Unity engine): the renderer settings of a Tilemap (sorting
// comes from Renderer). Nothing is drawn.
namespace UnityEngine.Tilemaps
{
    public class TilemapRenderer : Renderer
    {
    }
}
