// Stand-in for UnityEngine.EventSystems.IPointerClickHandler (Unity UI package): the handler interface that
// ExecuteEvents.pointerClickHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
