// Stand-in for UnityEngine.EventSystems.ISelectHandler (Unity UI package): the handler interface that
// ExecuteEvents.selectHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}
