// Stand-in for UnityEngine.UI.ILayoutSelfController (Unity UI package): a layout controller that
// sizes its own rect (ContentSizeFitter); it runs before the groups on the same object.
namespace UnityEngine.UI
{
    public interface ILayoutSelfController : ILayoutController
    {
    }
}
