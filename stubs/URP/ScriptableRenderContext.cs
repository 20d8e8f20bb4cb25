// Stand-in for UnityEngine.Rendering.ScriptableRenderContext (Unity engine): the render context handed to
// render-pipeline callbacks. Nothing is recorded.
namespace UnityEngine.Rendering
{
    public struct ScriptableRenderContext
    {
    }
}
