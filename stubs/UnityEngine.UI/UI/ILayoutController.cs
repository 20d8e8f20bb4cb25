// Stand-in for UnityEngine.UI.ILayoutController (Unity UI package): a component that sets rect
// sizes and positions during a layout rebuild (horizontal pass first, then vertical).
namespace UnityEngine.UI
{
    public interface ILayoutController
    {
        void SetLayoutHorizontal();

        void SetLayoutVertical();
    }
}
