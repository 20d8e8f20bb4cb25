// Stand-in for UnityEngine.EventSystems.IDeselectHandler (Unity UI package): the handler interface that
// ExecuteEvents.deselectHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }
}
