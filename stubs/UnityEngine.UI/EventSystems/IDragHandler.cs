// Stand-in for UnityEngine.EventSystems.IDragHandler (Unity UI package): the handler interface that
// ExecuteEvents.dragHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
