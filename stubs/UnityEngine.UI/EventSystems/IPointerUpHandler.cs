// Stand-in for UnityEngine.EventSystems.IPointerUpHandler (Unity UI package): the handler interface that
// ExecuteEvents.pointerUpHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
