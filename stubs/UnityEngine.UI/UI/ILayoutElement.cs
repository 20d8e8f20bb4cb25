// Stand-in for UnityEngine.UI.ILayoutElement (Unity UI package): a component that reports the
// min / preferred / flexible size of its rect to layout groups.
namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();

        void CalculateLayoutInputVertical();

        float minWidth { get; }

        float preferredWidth { get; }

        float flexibleWidth { get; }

        float minHeight { get; }

        float preferredHeight { get; }

        float flexibleHeight { get; }

        int layoutPriority { get; }
    }
}
