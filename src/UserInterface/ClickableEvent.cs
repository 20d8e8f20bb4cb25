/*
 * A UnityEvent carrying PointerEventData, serializable so listeners can be set in the Inspector.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace ObmeRix.UserInterface
{
    [System.Serializable]
    public class ClickableEvent : UnityEvent<PointerEventData>
    {
    }
}
