// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity UI package): the pointer state
// (position, movement, button, the object it drags, the camera that took the press) carried by pointer
// events.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            position = Vector2.zero;
            delta = Vector2.zero;
            button = InputButton.Left;
        }

        public GameObject pointerDrag { get; set; }

        public Vector2 position { get; set; }

        /// <summary>Camera of the canvas that took the press; null on an overlay canvas.</summary>
        public Camera pressEventCamera { get; set; }

        public Vector2 delta { get; set; }

        public InputButton button { get; set; }
    }
}
