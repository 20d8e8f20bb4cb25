/*
 * Button tied to the unique relic slot group. Setup stores its index, its IsUse state and the
 * wearable frame to control, then shows or hides the button by that state. It also hooks hover
 * enter and exit to spawn and remove the select frame.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using ObmeRix;

namespace ObmeRix.UserInterface
{
    public class UIRelicUniqueLockTile : XButton
    {
        public override void AutoGetComponents()
        {
            Controller = transform.parent.parent.GetComponent<UIRelicUniqueTileGroupController>();
        }

        public UIRelicUniqueTileGroupController Controller;

        public XImage WearableFrame;
        public bool IsUse = false;

        /// <summary>
        /// ShowWearableFrame and HideWearableFrame use the frame passed in here, so Setup must run
        /// before them.
        /// </summary>
        public void Setup(int index, bool isUnlock, XImage wearableFrame)
        {
            Index = index;
            IsUse = isUnlock;
            WearableFrame = wearableFrame;

            SetLockButton();
            RegisterOnEnterCallback(EnterEvent);
            RegisterOnExitCallback(ExitEvent);

        }

        public void EnterEvent()
        {
            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, this.transform);
            // Moving to the last sibling draws this button above its siblings in the UI while
            // hovered.
            transform.SetAsLastSibling();
        }

        public void ExitEvent()
        {

            DespawnSelectSlotFrame();
        }

        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();
        }

        /// <summary>
        /// IsUse true hides both the icon and the button's own GameObject; false shows both.
        /// </summary>
        public void SetLockButton()
        {
            if (IsUse)
            {
                ButtonIcon.SetActive(false);
                this.gameObject.SetActive(false);
            }
            else
            {
                ButtonIcon.SetActive(true);
                this.gameObject.SetActive(true);
            }
        }

        public void ShowWearableFrame()
        {
            WearableFrame.SetActive(true);
        }

        public void HideWearableFrame()
        {
            WearableFrame.SetActive(false);
        }
    }
}
