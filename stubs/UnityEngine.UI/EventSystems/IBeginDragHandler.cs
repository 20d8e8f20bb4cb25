// Stand-in for UnityEngine.EventSystems.IBeginDragHandler (Unity UI package): the handler interface that
// ExecuteEvents.beginDragHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
