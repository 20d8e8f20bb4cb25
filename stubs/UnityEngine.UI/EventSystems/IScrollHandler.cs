// Stand-in for UnityEngine.EventSystems.IScrollHandler (Unity UI package): the handler interface that
// ExecuteEvents.scrollHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IScrollHandler : IEventSystemHandler
    {
        void OnScroll(PointerEventData eventData);
    }
}
