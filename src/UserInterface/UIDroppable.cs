/*
 * Makes a UI slot react to the pointer and accept dropped UIDraggable elements. Pointer enter
 * shows the highlighted look; pointer exit falls back to the selected or normal look depending on
 * the flag set by Select and Deselect. A drop onto a slot that already has a child first sends
 * that child to the dragged element's previous parent. Then it reparents the dragged element here
 * and centers it, which also keeps UIDraggable from sending it back on end drag.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIDroppable : XBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public enum States
        {
            Normal,
            Highlighted,
            Selected,
        }

        public int Index;
        public RectTransform Rect;
        public Image Image;
        public Sprite Normal;
        public Sprite Highlighted;
        public Sprite Selected;

        public bool UseImageAlpha;

        [Range(0f, 1f)]
        public float NormalAlpha;
        [Range(0f, 1f)]
        public float HighlightedAlpha;
        [Range(0f, 1f)]
        public float SelectedAlpha;

        /// <summary>
        /// Kept apart from _state so that leaving with the pointer can restore the selected look
        /// after a highlight.
        /// </summary>
        private bool _isSelected;

        private States _state;

        public override void AutoGetComponents()
        {
            Rect = GetComponent<RectTransform>();
            Image = GetComponent<Image>();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            SetState(States.Highlighted);
            OnPointerEnterEvent(eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_isSelected)
            {
                SetState(States.Selected);
            }
            else
            {
                SetState(States.Normal);
            }

            OnPointerExitEvent(eventData);
        }

        public void OnDrop(PointerEventData eventData)
        {
            OnDropEvent(eventData);
        }

        public void Select()
        {
            _isSelected = true;
            SetState(States.Selected);
        }

        public void Deselect()
        {
            _isSelected = false;
            SetState(States.Normal);
        }

        /// <summary>
        /// _state is always updated, but sprite and alpha change only when that state's sprite is
        /// assigned: Selected with a sprite, SelectedAlpha 0.5 and UseImageAlpha on swaps the
        /// sprite and sets alpha 0.5, while a null Selected sprite leaves the image as it was.
        /// </summary>
        public void SetState(States state)
        {
            _state = state;

            if (_state == States.Selected)
            {
                if (Selected != null)
                {
                    Image.sprite = Selected;
                    SetAlpha(SelectedAlpha);
                    return;
                }
            }
            else if (_state == States.Normal)
            {
                if (Normal != null)
                {
                    Image.sprite = Normal;
                    SetAlpha(NormalAlpha);
                    return;
                }
            }
            else if (_state == States.Highlighted)
            {
                if (Highlighted != null)
                {
                    Image.sprite = Highlighted;
                    SetAlpha(HighlightedAlpha);
                }
            }
        }

        private void SetAlpha(float alpha)
        {
            if (UseImageAlpha)
            {
                // Only alpha changes; the red, green and blue of the current color are kept.
                Image.color = new Color(Image.color.r, Image.color.g, Image.color.b, alpha);
            }
        }

        protected virtual void OnPointerEnterEvent(PointerEventData eventData)
        {
        }

        protected virtual void OnPointerExitEvent(PointerEventData eventData)
        {
        }

        protected virtual void OnDropEvent(PointerEventData eventData)
        {
            if (TrySwapDraggable())
            {
                SwapDraggable(eventData);
            }
            MovePointerDrag(eventData);
        }

        /// <summary>
        /// Any child counts as an occupant to swap out, whatever its type.
        /// </summary>
        protected bool TrySwapDraggable()
        {
            if (Rect.transform.childCount == 0)
            {
                return false;
            }

            return true;
        }

        protected void SwapDraggable(PointerEventData eventData)
        {
            // Only the first child is moved; a slot with more children keeps the rest.
            var child = Rect.transform.GetChild(0);
            var draggable = eventData.pointerDrag.GetComponent<UIDraggable>();
            if (draggable != null)
            {
                child.SetParent(draggable.PreviousParent);
                child.position = draggable.PreviousParent.position;
            }
        }

        protected void MovePointerDrag(PointerEventData eventData)
        {
            if (eventData.pointerDrag != null)
            {
                eventData.pointerDrag.transform.SetParent(transform);
                // Centering goes through XBehaviour, so the dragged object needs an XBehaviour
                // component.
                eventData.pointerDrag.GetComponent<XBehaviour>().SetCenterAnchoredPosition();
            }
        }
    }
}
