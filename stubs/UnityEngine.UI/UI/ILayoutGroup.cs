// Stand-in for UnityEngine.UI.ILayoutGroup (Unity UI package): a layout controller that arranges
// its children.
namespace UnityEngine.UI
{
    public interface ILayoutGroup : ILayoutController
    {
    }
}
