// Stand-in for UnityEngine.EventSystems.IDropHandler (Unity UI package): the handler interface that
// ExecuteEvents.dropHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
