// Stand-in for UnityEngine.RenderMode (Unity engine, UI module): how a Canvas is placed.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1
    }
}
