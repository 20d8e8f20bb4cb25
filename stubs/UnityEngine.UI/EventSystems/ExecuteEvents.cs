// Stand-in for UnityEngine.EventSystems.ExecuteEvents (Unity UI package): sends an event to the
// handler components of a GameObject. Each static functor calls the interface method, so
// Execute(button, data, ExecuteEvents.pointerClickHandler) is how a test or the start clicks a UI
// element.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            if ((data as T) == null)
            {
                // When data is null this throws ArgumentException with "null" in the message.
                // Unity's ValidateEventData calls data.GetType() at this point instead, so in
                // Unity a null event data gives a NullReferenceException.
                throw new ArgumentException(string.Format("Invalid type: {0} passed to event expecting {1}", data == null ? "null" : data.GetType().ToString(), typeof(T)));
            }

            return data as T;
        }

        #region Handler functors

        /// <summary>
        /// This stub has only these six functors. Unity's ExecuteEvents also has
        /// pointerExitHandler, the drag, drop and scroll handlers and others, plus
        /// ExecuteHierarchy, so those events cannot be sent through this class here.
        /// </summary>
        private static readonly EventFunction<IPointerEnterHandler> s_PointerEnterHandler = Execute;
        private static readonly EventFunction<IPointerDownHandler> s_PointerDownHandler = Execute;
        private static readonly EventFunction<IPointerUpHandler> s_PointerUpHandler = Execute;
        private static readonly EventFunction<IPointerClickHandler> s_PointerClickHandler = Execute;
        private static readonly EventFunction<ISelectHandler> s_SelectHandler = Execute;
        private static readonly EventFunction<IDeselectHandler> s_DeselectHandler = Execute;

        private static void Execute(IPointerEnterHandler handler, BaseEventData eventData)
        {
            handler.OnPointerEnter(ValidateEventData<PointerEventData>(eventData));
        }

        private static void Execute(IPointerDownHandler handler, BaseEventData eventData)
        {
            handler.OnPointerDown(ValidateEventData<PointerEventData>(eventData));
        }

        private static void Execute(IPointerUpHandler handler, BaseEventData eventData)
        {
            handler.OnPointerUp(ValidateEventData<PointerEventData>(eventData));
        }

        private static void Execute(IPointerClickHandler handler, BaseEventData eventData)
        {
            handler.OnPointerClick(ValidateEventData<PointerEventData>(eventData));
        }

        private static void Execute(ISelectHandler handler, BaseEventData eventData)
        {
            handler.OnSelect(eventData);
        }

        private static void Execute(IDeselectHandler handler, BaseEventData eventData)
        {
            handler.OnDeselect(eventData);
        }

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler
        {
            get { return s_PointerEnterHandler; }
        }

        public static EventFunction<IPointerDownHandler> pointerDownHandler
        {
            get { return s_PointerDownHandler; }
        }

        public static EventFunction<IPointerUpHandler> pointerUpHandler
        {
            get { return s_PointerUpHandler; }
        }

        public static EventFunction<IPointerClickHandler> pointerClickHandler
        {
            get { return s_PointerClickHandler; }
        }

        public static EventFunction<ISelectHandler> selectHandler
        {
            get { return s_SelectHandler; }
        }

        public static EventFunction<IDeselectHandler> deselectHandler
        {
            get { return s_DeselectHandler; }
        }

        #endregion

        #region Sending

        /// <summary>
        /// Calls the functor on every component of target that implements T (a Behaviour only
        /// while active and enabled). A handler that throws is logged and the others still run.
        /// Returns whether any handler was found.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = new List<IEventSystemHandler>();
            GetEventList<T>(target, handlers);
            for (int i = 0; i < handlers.Count; i++)
            {
                try
                {
                    functor((T)handlers[i], eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            return handlers.Count > 0;
        }

        private static bool ShouldSendToComponent<T>(Component component) where T : IEventSystemHandler
        {
            if (!(component is T))
            {
                return false;
            }

            var behaviour = component as Behaviour;
            if (behaviour != null)
            {
                return behaviour.isActiveAndEnabled;
            }

            return true;
        }

        private static void GetEventList<T>(GameObject go, IList<IEventSystemHandler> results) where T : IEventSystemHandler
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }

            Component[] components = go.GetComponents<Component>();
            for (int i = 0; i < components.Length; i++)
            {
                if (!ShouldSendToComponent<T>(components[i]))
                {
                    continue;
                }

                results.Add(components[i] as IEventSystemHandler);
            }
        }

        #endregion
    }
}
