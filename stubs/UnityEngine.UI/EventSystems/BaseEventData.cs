// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity UI package): the base of the event data. Nothing
// reads the EventSystem it is made with (src passes null: new PointerEventData(null)), so it is not kept.
namespace UnityEngine.EventSystems
{
    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
