// Stand-in for UnityEngine.UI.Selectable (Unity UI package): the base of interactive UI
// (Button, Toggle, Scrollbar, input fields). Tracks pointer-inside / pressed / selected, takes
// CanvasGroup.interactable of its parents into account, and tints its target graphic per state
// (ColorTint transition). Navigation between selectables is not modelled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition
        {
            ColorTint = 1
        }

        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled
        }

        [SerializeField]
        private Transition m_Transition = Transition.ColorTint;

        [SerializeField]
        private ColorBlock m_Colors = ColorBlock.defaultColorBlock;

        [SerializeField]
        private Graphic m_TargetGraphic;

        [SerializeField]
        private bool m_Interactable = true;

        private bool isPointerInside { get; set; }
        private bool isPointerDown { get; set; }
        private bool hasSelection { get; set; }

        /// <summary>
        /// Turning it off deselects this object if it is the selected one.
        /// </summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value)
                {
                    return;
                }

                m_Interactable = value;
                if (!m_Interactable && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                {
                    EventSystem.current.SetSelectedGameObject(null);
                }

                OnSetProperty();
            }
        }

        /// <summary>
        /// The target graphic as an Image (null when it is another graphic).
        /// </summary>
        public Image image
        {
            get { return m_TargetGraphic as Image; }
            set { m_TargetGraphic = value; }
        }

        /// <summary>
        /// Interactable itself and allowed by every enabled CanvasGroup above it, up to the first
        /// group that ignores its parents.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return GroupsAllowInteraction() && m_Interactable;
        }

        private bool GroupsAllowInteraction()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup[] groups = t.GetComponents<CanvasGroup>();
                bool stop = false;
                for (int i = 0; i < groups.Length; i++)
                {
                    if (!groups[i].enabled)
                    {
                        continue;
                    }

                    if (!groups[i].interactable)
                    {
                        return false;
                    }

                    if (groups[i].ignoreParentGroups)
                    {
                        stop = true;
                    }
                }

                if (stop)
                {
                    break;
                }
            }

            return true;
        }

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable())
                {
                    return SelectionState.Disabled;
                }

                if (isPointerDown)
                {
                    return SelectionState.Pressed;
                }

                if (hasSelection)
                {
                    return SelectionState.Selected;
                }

                if (isPointerInside)
                {
                    return SelectionState.Highlighted;
                }

                return SelectionState.Normal;
            }
        }

        #region Life cycle

        protected override void OnEnable()
        {
            base.OnEnable();
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
            {
                hasSelection = true;
            }

            isPointerDown = false;
            DoStateTransition(currentSelectionState, true);
        }

        protected override void OnDisable()
        {
            InstantClearState();
            base.OnDisable();
        }

        protected virtual void InstantClearState()
        {
            isPointerInside = false;
            isPointerDown = false;
            hasSelection = false;
            if (m_Transition == Transition.ColorTint)
            {
                StartColorTween(Color.white, true);
            }
        }

        private void OnSetProperty()
        {
            DoStateTransition(currentSelectionState, false);
        }

        #endregion

        #region State transition

        /// <summary>
        /// ColorTint fades the target graphic to the state's color times colorMultiplier.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            Color tintColor;
            switch (state)
            {
                case SelectionState.Highlighted:
                    tintColor = m_Colors.highlightedColor;
                    break;
                case SelectionState.Pressed:
                    tintColor = m_Colors.pressedColor;
                    break;
                case SelectionState.Selected:
                    tintColor = m_Colors.selectedColor;
                    break;
                case SelectionState.Disabled:
                    tintColor = m_Colors.disabledColor;
                    break;
                default:
                    tintColor = m_Colors.normalColor;
                    break;
            }

            if (m_Transition == Transition.ColorTint)
            {
                StartColorTween(tintColor * m_Colors.colorMultiplier, instant);
            }
        }

        private void StartColorTween(Color targetColor, bool instant)
        {
            if (m_TargetGraphic == null)
            {
                return;
            }

            m_TargetGraphic.CrossFadeColor(targetColor, instant ? 0f : m_Colors.fadeDuration, true, true);
        }

        private void EvaluateAndTransitionToSelectionState()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }

            DoStateTransition(currentSelectionState, false);
        }

        #endregion

        #region Selection and pointer events

        /// <summary>
        /// Makes this the EventSystem's selected object.
        /// </summary>
        public virtual void Select()
        {
            if (EventSystem.current == null || EventSystem.current.alreadySelecting)
            {
                return;
            }

            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            if (IsInteractable() && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            }

            isPointerDown = true;
            EvaluateAndTransitionToSelectionState();
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            isPointerDown = false;
            EvaluateAndTransitionToSelectionState();
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
            EvaluateAndTransitionToSelectionState();
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            EvaluateAndTransitionToSelectionState();
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
            EvaluateAndTransitionToSelectionState();
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
            EvaluateAndTransitionToSelectionState();
        }

        #endregion
    }
}
