// Stand-in for UnityEngine.EventSystems.IEndDragHandler (Unity UI package): the handler interface that
// ExecuteEvents.endDragHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
