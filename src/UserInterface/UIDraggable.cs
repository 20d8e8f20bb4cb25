/*
 * Lets a pooled UI element be dragged across its canvas. On begin drag it records its current
 * parent. It moves itself under the canvas transform as the last sibling, so it draws above the
 * other children, and turns off raycast blocking so the element under the pointer, such as a
 * UIDroppable, can take the drop. While dragging it follows the pointer. On end drag it returns to
 * the recorded parent if no drop target took it. Listeners on the two UnityEvents run after each
 * of these steps.
 */
#undef DEBUG
#undef UNITY_EDITOR


using DG.Tweening;

using Lean.Pool;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Serializable so the event can be set up in the Inspector; each listener gets the pointer
    /// data of the drag.
    /// </summary>
    [System.Serializable]
    public class DraggbleEvent : UnityEvent<PointerEventData> { }

    public class UIDraggable : XBehaviour, IPoolable, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform Rect;
        public CanvasGroup CanvasGroup;

        public DraggbleEvent OnBeginDragEvent;
        public DraggbleEvent OnEndDragEvent;

        /// <summary>
        /// Canvas transform the element is lifted onto while dragging; OnSpawn replaces it when a
        /// parent Canvas is found, otherwise the serialized value stays.
        /// </summary>
        [SerializeField]
        private Transform _firstParent;

        /// <summary>
        /// Parent from the start of the current drag, and its RectTransform, used to send the
        /// element back when no drop target claims it.
        /// </summary>
        private Transform _previousParent;
        private RectTransform _previousParentRect;
        public Vector3 Offset;

        public Transform PreviousParent => _previousParent;

        public override void AutoGetComponents()
        {
            Rect = GetComponent<RectTransform>();
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        public void OnSpawn()
        {
            // Looked up on every spawn, since a pooled instance can sit under a different canvas
            // each time.
            var canvas = this.FindFirstParentComponent<Canvas>();
            if (canvas != null)
            {
                _firstParent = canvas.transform;
            }

            // Restores raycast blocking and full opacity, which a drag or SetAlpha may have
            // changed before the instance went back to the pool.
            if (CanvasGroup != null)
            {
                CanvasGroup.blocksRaycasts = true;
                CanvasGroup.alpha = 1f;
            }
        }

        public void OnDespawn()
        {
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            OnBeginDragPointer(eventData);
            CallBeginDragEvent(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            OnDragPointer(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            OnEndDragPointer(eventData);
            CallEndDragEvent(eventData);
        }

        protected virtual void OnBeginDragPointer(PointerEventData eventData)
        {
            // The parent is saved before the reparent below, or the recorded parent would be the
            // canvas itself.
            SetPreviousParent();
            SetLastSiblingOfFirstParent();

            // With raycasts passing through the dragged element, the EventSystem finds the target
            // beneath the pointer and calls its OnDrop.
            if (CanvasGroup != null)
            {
                CanvasGroup.blocksRaycasts = false;
            }
        }

        protected virtual void OnDragPointer(PointerEventData eventData)
        {
            if (Rect != null)
            {
                // The screen-space pointer position plus Offset is projected onto the item's
                // plane, so the item stays on the canvas plane.
                Vector3 worldPoint;
                if (RectTransformUtility.ScreenPointToWorldPointInRectangle(Rect,
                    eventData.position + (Vector2)Offset, eventData.pressEventCamera, out worldPoint))
                {
                    Rect.position = worldPoint;
                }
            }
        }

        protected virtual void OnEndDragPointer(PointerEventData eventData)
        {
            // The EventSystem calls OnDrop before OnEndDrag, so a UIDroppable that accepted the
            // element has already reparented it; only an element still under the canvas goes back.
            if (transform.parent == _firstParent)
            {
                SetSiblingOfPreviousParent();
            }

            if (CanvasGroup != null)
            {
                CanvasGroup.blocksRaycasts = true;
            }
        }

        public void SetAlpha(float alpha)
        {
            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = alpha;
            }
        }

        private void SetPreviousParent()
        {
            if (transform != null)
            {
                _previousParent = transform.parent;
            }
            if (_previousParent != null)
            {
                _previousParentRect = transform.parent.GetComponent<RectTransform>();
            }
        }

        private void SetLastSiblingOfFirstParent()
        {
            if (transform != null && _firstParent != null)
            {
                // SetParent keeps the world position by default, so the element does not jump when
                // lifted onto the canvas.
                transform.SetParent(_firstParent);
                transform.SetAsLastSibling();
            }
        }

        private void SetSiblingOfPreviousParent()
        {
            if (transform != null && _previousParent != null)
            {
                if (_previousParent != null)
                {
                    transform.SetParent(_previousParent);
                }
                // Snaps to the previous parent's position, since SetParent kept the world position
                // where the drag ended.
                if (Rect != null && _previousParentRect != null)
                {
                    Rect.position = _previousParentRect.position;
                }
            }
        }

        public void RegisterBeginDragEvent(UnityAction<PointerEventData> action)
        {
            if (OnBeginDragEvent != null)
            {
                OnBeginDragEvent.AddListener(action);
            }
        }

        public void UnregisterBeginDragEvent(UnityAction<PointerEventData> action)
        {
            if (OnBeginDragEvent != null)
            {
                OnBeginDragEvent.RemoveListener(action);
            }
        }

        public void ClearBeginDragEvent()
        {
            if (OnBeginDragEvent != null)
            {
                OnBeginDragEvent.RemoveAllListeners();
            }
        }

        private void CallBeginDragEvent(PointerEventData eventData)
        {
            if (OnBeginDragEvent != null)
            {
                OnBeginDragEvent.Invoke(eventData);
            }
        }

        public void RegisterEndDragEvent(UnityAction<PointerEventData> action)
        {
            OnEndDragEvent.AddListener(action);
        }

        public void UnregisterEndDragEvent(UnityAction<PointerEventData> action)
        {
            if (OnEndDragEvent != null)
            {
                OnEndDragEvent.RemoveListener(action);
            }
        }

        public void ClearEndDragEvent()
        {
            if (OnEndDragEvent != null)
            {
                OnEndDragEvent.RemoveAllListeners();
            }
        }

        private void CallEndDragEvent(PointerEventData eventData)
        {
            if (OnEndDragEvent != null)
            {
                OnEndDragEvent.Invoke(eventData);
            }
        }
    }
}
