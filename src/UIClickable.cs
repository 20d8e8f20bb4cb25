using BeldeRen;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace ObmeRix
{
    /// <summary>
    /// Passes a left click on this UI element to the listeners of OnPointerClickLeftCallback, and
    /// tells whether the left button is held down on it (ButtonPressed), for elements that act
    /// every frame while pressed.
    /// </summary>
    public class UIClickable : XBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent OnPointerClickLeftCallback = new UnityEvent();

        /// <summary>
        /// True from a left press on this element until the button is released.
        /// </summary>
        public bool ButtonPressed { get; private set; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                OnPointerClickLeftCallback.Invoke();
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                ButtonPressed = true;
            }
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                ButtonPressed = false;
            }
        }

        /// <summary>
        /// A press does not survive the element being hidden.
        /// </summary>
        protected override void OnDisabled()
        {
            base.OnDisabled();
            ButtonPressed = false;
        }
    }
}
