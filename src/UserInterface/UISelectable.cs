using BeldeRen;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Passes the pointer entering and leaving this UI element on: OnPointerEnterCallback's
    /// listeners get no argument, the events added with RegisterPointerEnterEvent and
    /// RegisterPointerExitEvent get the pointer data.
    /// </summary>
    public class UISelectable : XBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public UnityEvent OnPointerEnterCallback = new UnityEvent();

        private UnityAction<PointerEventData> _onPointerEnter;
        private UnityAction<PointerEventData> _onPointerExit;

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            OnPointerEnterCallback.Invoke();
            _onPointerEnter?.Invoke(eventData);
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            _onPointerExit?.Invoke(eventData);
        }

        /// <summary>
        /// Callbacks stack: adding the same one twice makes it run twice.
        /// </summary>
        public void RegisterPointerEnterEvent(UnityAction<PointerEventData> callback)
        {
            _onPointerEnter += callback;
        }

        public void RegisterPointerExitEvent(UnityAction<PointerEventData> callback)
        {
            _onPointerExit += callback;
        }
    }
}
