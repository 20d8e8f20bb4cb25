/*
 * Base tab for a tab group. A left click on an unlocked tab asks its controller to switch to the
 * tab's type, but only while the cursor is in its normal state. A click on a locked tab calls
 * Extension instead. Activate and Deactivate set the background alpha and turn its raycast off or
 * on, each behind an inspector flag, and they record _activate for subclasses.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UITab : TSUIPointerEvent
    {
        #region Fields

        public UITabGroupController TabGroupController;

        public ToggleSlotTypes Type;
        public string TypeString;
        public Image TagIcon;
        public UILocalizedText NameText;
        public bool LockClick;

        /// <summary>
        /// When set, the inactive background becomes fully transparent and the active one opaque.
        /// </summary>
        public bool DeactivateAlpha = true;
        /// <summary>
        /// When set, the active tab's background stops taking raycasts, and inactive tabs take them
        /// again.
        /// </summary>
        public bool DeactivateOffRaycast = true;

        protected bool _activate;

        #endregion Fields

        #region Property

        /// <summary>
        /// Set by the controller's Awake to the tab's array position; PreviousTab and NextTab step
        /// through this value.
        /// </summary>
        public int Index { get; set; }

        #endregion Property

        public override void AutoGetComponents()
        {
            TagIcon = this.FindComponent<Image>("Background");
            NameText = GetComponentInChildren<UILocalizedText>();
        }

        protected override void Awake()
        {
            base.Awake();

            if (TagIcon == null)
            {
                TagIcon = this.FindComponent<Image>("Background");
            }

            if (NameText == null)
            {
                NameText = GetComponentInChildren<UILocalizedText>();
            }
        }

        public override void AutoNaming()
        {
        }

        public void OnValidate()
        {
            TSEnumEx.ConvertTo(ref Type, TypeString, false);
        }

        public override void OnPointerClickLeft()
        {
            base.OnPointerClickLeft();

            if (!LockClick)
            {
                // For unlocked tabs, clicks made in any other cursor state are ignored.
                if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
                {
                    TabGroupController.Refresh(Type);
                }
            }
            else
            {
                Extension();
            }
        }

        public virtual void ChangeByController(Rewired.ControllerType controllerType)
        {
        }

        public virtual void Activate()
        {
            if (DeactivateAlpha)
            {
                // TagIcon can still be null after Awake's retry, and the null-conditional call
                // skips the alpha change in that case.
                TagIcon?.SetAlpha(1.0f);
            }

            if (DeactivateOffRaycast)
            {
                RaycastOff();
            }

            _activate = true;
        }

        public virtual void Deactivate()
        {
            if (DeactivateAlpha)
            {
                TagIcon?.SetAlpha(0.0f);
            }

            if (DeactivateOffRaycast)
            {
                RaycastOn();
            }

            _activate = false;
        }

        public void RaycastOff()
        {
            if (TagIcon != null)
            {
                TagIcon.raycastTarget = false;
            }
        }

        public void RaycastOn()
        {
            if (TagIcon != null)
            {
                TagIcon.raycastTarget = true;
            }
        }

        public void RefreshTabNameText()
        {
            if (NameText != null)
            {
                NameText.SetText(Type.GetString());
            }
        }

        public virtual void Lock()
        {
        }

        public virtual void Unlock()
        {
        }

        public virtual void Extension()
        {
        }
    }
}
