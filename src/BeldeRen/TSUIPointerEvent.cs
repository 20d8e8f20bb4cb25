using ObmeRix;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace BeldeRen
{
    /// <summary>
    /// UI element driven by the EventSystem's pointer events. Each event is turned into a
    /// parameterless hook (OnPointerEnter, OnPointerExit, OnPointerDownClickLeft,
    /// OnPointerUpClickLeft, OnPointerClickLeft, OnPointerClickRight), so the gamepad selection can
    /// call the same hooks. The Select*Index fields number the element for gamepad navigation; 0
    /// means not numbered.
    /// </summary>
    public class TSUIPointerEvent : XBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public UISelectable Selectable;
        public UIClickable Clickable;

        #region Gamepad navigation

        public int SelectIndex;
        public int SelectLeftIndex;
        public int SelectRightIndex;
        public int SelectUpIndex;
        public int SelectDownIndex;
        public int SelectOrderIndex;

        /// <summary>
        /// Size of the select frame. Zero means the size of the frame's parent.
        /// </summary>
        public Vector2 SelectFrameSizeDelta;

        private UISelectFrame _selectFrame;
        private Transform _selectFrameParent;
        private UnityAction _onPointerExit;

        protected virtual void Awake()
        {
        }

        #endregion

        #region EventSystems

        public void OnPointerEnter(PointerEventData eventData)
        {
            OnPointerEnter();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            OnPointerExit();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                OnPointerDownClickLeft();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                OnPointerUpClickLeft();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                OnPointerClickLeft();
            }
            else if (eventData.button == PointerEventData.InputButton.Right)
            {
                OnPointerClickRight();
            }
        }

        #endregion

        #region Hooks

        public virtual void OnPointerEnter()
        {
        }

        /// <summary>
        /// Runs the callbacks added with RegisterOnPointerExit after the override's own work.
        /// </summary>
        public virtual void OnPointerExit()
        {
            _onPointerExit?.Invoke();
        }

        public virtual void OnPointerDownClickLeft()
        {
        }

        public virtual void OnPointerUpClickLeft()
        {
        }

        public virtual void OnPointerClickLeft()
        {
        }

        public virtual void OnPointerClickRight()
        {
        }

        /// <summary>
        /// Callbacks stack: adding the same one twice makes it run twice.
        /// </summary>
        public void RegisterOnPointerExit(UnityAction callback)
        {
            _onPointerExit += callback;
        }

        /// <summary>
        /// Takes the element out of gamepad navigation.
        /// </summary>
        public void ClearSelectIndex()
        {
            SelectIndex = 0;
            SelectLeftIndex = 0;
            SelectRightIndex = 0;
            SelectUpIndex = 0;
            SelectDownIndex = 0;
        }

        #endregion

        #region Select frame

        /// <summary>
        /// Shows one pooled select frame of the given type under parent (this element when null),
        /// replacing the frame this element showed before. The frame takes sizeFrom's size when
        /// given, else SelectFrameSizeDelta, else the parent's size.
        /// </summary>
        public void SpawnSelectSlotFrame(UISelectFrameTypes type, Transform parent = null, Transform sizeFrom = null)
        {
            DespawnSelectSlotFrame();

            Transform frameParent = parent != null ? parent : transform;
            Vector2 size = SelectFrameSizeDelta;
            RectTransform sizeRect = sizeFrom as RectTransform;
            if (sizeRect != null)
            {
                size = sizeRect.sizeDelta;
            }
            else if (size == Vector2.zero)
            {
                RectTransform parentRect = frameParent as RectTransform;
                if (parentRect != null)
                {
                    size = parentRect.sizeDelta;
                }
            }

            _selectFrame = ResourcesManager.SpawnSelectFrame(size, frameParent);
            if (_selectFrame != null)
            {
                _selectFrameParent = frameParent;
                _selectFrame.Show(type);
            }
        }

        /// <summary>
        /// Returns this element's frame to the pool. A frame that already went back on its own
        /// (it despawns when disabled) and now belongs elsewhere is left alone.
        /// </summary>
        public void DespawnSelectSlotFrame()
        {
            if (_selectFrame != null)
            {
                if (_selectFrame.gameObject.activeSelf && _selectFrame.transform.parent == _selectFrameParent)
                {
                    _selectFrame.Despawn();
                }
                _selectFrame = null;
                _selectFrameParent = null;
            }
        }

        #endregion

        #region Active

        /// <summary>
        /// Activates or deactivates another component's object, such as a highlight image.
        /// </summary>
        public void SetActive(Component component, bool isActive)
        {
            TSComponentEx.SetActive(component, isActive);
        }

        #endregion

        #region Hierarchy

        /// <summary>
        /// Position of child among the direct children of parent that carry a T, in sibling
        /// order; -1 when child is not one of them.
        /// </summary>
        public int GetChildIndex<T>(GameObject parent, T child) where T : Component
        {
            if (parent == null || child == null)
            {
                return -1;
            }

            int index = 0;
            Transform parentTransform = parent.transform;
            for (int i = 0; i < parentTransform.childCount; i++)
            {
                Transform sibling = parentTransform.GetChild(i);
                if (sibling.GetComponent<T>() == null)
                {
                    continue;
                }

                if (sibling == child.transform)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        #endregion
    }
}
