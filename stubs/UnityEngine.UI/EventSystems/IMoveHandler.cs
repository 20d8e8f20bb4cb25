// Stand-in for UnityEngine.EventSystems.IMoveHandler (Unity UI package): the handler interface that
// ExecuteEvents.moveHandler calls on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IMoveHandler : IEventSystemHandler
    {
        void OnMove(AxisEventData eventData);
    }
}
