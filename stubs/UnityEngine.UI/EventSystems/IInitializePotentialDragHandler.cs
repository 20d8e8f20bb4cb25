// Stand-in for UnityEngine.EventSystems.IInitializePotentialDragHandler (Unity UI package): the handler interface that
// ExecuteEvents.initializePotentialDrag calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
    }
}
