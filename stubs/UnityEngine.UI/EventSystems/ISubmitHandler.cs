// Stand-in for UnityEngine.EventSystems.ISubmitHandler (Unity UI package): the handler interface that
// ExecuteEvents.submitHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }
}
