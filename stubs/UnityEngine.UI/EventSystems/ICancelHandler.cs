// Stand-in for UnityEngine.EventSystems.ICancelHandler (Unity UI package): the handler interface that
// ExecuteEvents.cancelHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface ICancelHandler : IEventSystemHandler
    {
        void OnCancel(BaseEventData eventData);
    }
}
