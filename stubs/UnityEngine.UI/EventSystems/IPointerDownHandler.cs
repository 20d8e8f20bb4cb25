// Stand-in for UnityEngine.EventSystems.IPointerDownHandler (Unity UI package): the handler interface that
// ExecuteEvents.pointerDownHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
