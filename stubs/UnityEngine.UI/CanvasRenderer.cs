// Stand-in for UnityEngine.CanvasRenderer (Unity engine, UI module): the component that draws a UI
// graphic. Nothing is drawn.
namespace UnityEngine
{
    public sealed class CanvasRenderer : Component
    {
    }
}
