using BeldeRen;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Pointer element used as a button. A left click runs CallClickEvent, which by default calls
    /// the callbacks added with RegisterClickEvent unless the button is locked; subclasses replace
    /// it with their own action. ValueImage is the underline shown while the pointer is over it.
    /// </summary>
    public class TSUIPointerEventButton : TSUIPointerEvent
    {
        public Image ButtonIcon;
        public Image ValueImage;
        public UILocalizedText NameText;

        private UnityAction _clickEvent;

        public bool IsLocked { get; private set; }

        #region Pointer

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();
            SetUnderline(true);
        }

        public override void OnPointerExit()
        {
            SetUnderline(false);
            base.OnPointerExit();
        }

        public override void OnPointerClickLeft()
        {
            base.OnPointerClickLeft();
            CallClickEvent();
        }

        /// <summary>
        /// Called every frame while the button is held down, by whoever polls the press.
        /// </summary>
        public virtual void OnPointerPressed()
        {
        }

        #endregion

        #region Click

        /// <summary>
        /// Callbacks stack: adding the same one twice makes it run twice.
        /// </summary>
        public void RegisterClickEvent(UnityAction callback)
        {
            _clickEvent += callback;
        }

        public virtual void CallClickEvent()
        {
            if (IsLocked)
            {
                return;
            }

            _clickEvent?.Invoke();
        }

        #endregion

        #region State

        public virtual void Lock()
        {
            IsLocked = true;
        }

        public virtual void Unlock()
        {
            IsLocked = false;
        }

        public virtual void Select()
        {
        }

        public virtual void Unselect()
        {
        }

        /// <summary>
        /// Drops the selection and the select frame, e.g. before the element goes back to a pool.
        /// </summary>
        public virtual void Clear()
        {
            Unselect();
            DespawnSelectSlotFrame();
        }

        public void ResetUnderline()
        {
            SetUnderline(false);
        }

        private void SetUnderline(bool isActive)
        {
            if (ValueImage != null)
            {
                ValueImage.gameObject.SetActive(isActive);
            }
        }

        #endregion
    }
}
