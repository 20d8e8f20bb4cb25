// Stand-in for UnityEngine.EventSystems.IUpdateSelectedHandler (Unity UI package): the handler interface that
// ExecuteEvents.updateSelectedHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IUpdateSelectedHandler : IEventSystemHandler
    {
        void OnUpdateSelected(BaseEventData eventData);
    }
}
