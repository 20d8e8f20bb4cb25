// Stand-in for UnityEngine.Rendering.ScriptableRenderContext (Unity engine): the render context handed to
// render-pipeline callbacks. Nothing is recorded, so Submit has nothing to send.
namespace UnityEngine.Rendering
{
    public struct ScriptableRenderContext
    {
        public void Submit()
        {
        }
    }
}
