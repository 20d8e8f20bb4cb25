/*
 * Abstract pause-menu button. Pointer enter spawns a selection frame, pointer exit removes it, and
 * a left-click release runs ClickEvent. A right click runs ClickEvent only while a joystick is the
 * active controller. Subclasses supply the action in ClickEvent.
 */
using BeldeRen;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix
{
    public abstract class UIPauseElement : TSUIPointerEvent
    {
        public XTextPro ButtonText;

        public override void AutoGetComponents()
        {
            ButtonText = GetComponentInChildren<XTextPro>();
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();
            // The frame uses the BlacksmithSalvage select-frame type and is placed on this
            // button's transform.
            SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithSalvage, transform, null);
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();
            DespawnSelectSlotFrame();
        }

        public override void OnPointerUpClickLeft()
        {
            base.OnPointerUpClickLeft();
            ClickEvent();
        }

        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();
            // With mouse or keyboard a right click does nothing beyond the base handling.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                ClickEvent();
            }
        }

        public abstract void ClickEvent();
    }
}
