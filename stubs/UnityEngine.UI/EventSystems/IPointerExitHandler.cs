// Stand-in for UnityEngine.EventSystems.IPointerExitHandler (Unity UI package): the handler interface that
// ExecuteEvents.pointerExitHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
