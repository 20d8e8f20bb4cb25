// Stand-in for UnityEngine.EventSystems.IPointerEnterHandler (Unity UI package): the handler interface that
// ExecuteEvents.pointerEnterHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
