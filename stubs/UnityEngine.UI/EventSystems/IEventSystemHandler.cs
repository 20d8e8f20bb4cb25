// Stand-in for UnityEngine.EventSystems.IEventSystemHandler (Unity UI package): the base of every
// event handler interface that ExecuteEvents looks for on a target object's components.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
