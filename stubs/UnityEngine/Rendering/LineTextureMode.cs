// Stand-in for UnityEngine.LineTextureMode (Unity engine): how a LineRenderer lays its texture along the line.
namespace UnityEngine
{
    public enum LineTextureMode
    {
        Tile = 1,
        DistributePerSegment = 2,
    }
}
