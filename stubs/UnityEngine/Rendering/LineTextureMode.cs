// Stand-in for UnityEngine.LineTextureMode (Unity engine): how a LineRenderer lays its texture along the line.
namespace UnityEngine
{
    public enum LineTextureMode
    {
        Stretch = 0,
        Tile = 1,
        DistributePerSegment = 2,
        RepeatPerSegment = 3,
        Static = 4,
    }
}
