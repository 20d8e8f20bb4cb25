/*
 * A storage page tab that swaps its icon and background sprites according to its state. A locked
 * tab shows an add icon, an unlocked tab shows a selected or unselected icon, and an inactive tab
 * shows a hover background on mouseover. Clicking a locked tab runs Extension, which opens the
 * storage extension confirmation popup. Activating a tab also moves joystick selection to select
 * index 2000 one frame later.
 */
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIStorageTab : UITab
    {
        public UnityEngine.UI.Image StorageIcon;

        private const string _lockIcon = "ui_storage_tab_icon_add";
        private const string _lockIconMouseover = "ui_storage_tab_icon_add_mouseover";
        private const string _unlockIconSelect = "ui_storage_tab_icon_selected";
        private const string _unlockIconDeselect = "ui_storage_tab_icon_unselect";
        private const string _backgroundSelect = "ui_storage_tab_selected";
        private const string _backgroundDeselect = "ui_storage_tab_disable";
        private const string _backgroundDeselectMouseover = "ui_storage_tab_disable_mouseover";

        public override void AutoGetComponents()
        {
            StorageIcon = this.FindComponent<UnityEngine.UI.Image>("Storage Icon");
            TabGroupController = GetComponentInParent<UIStorageTabGroupController>();
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            // Hover art applies only to inactive tabs; the active tab keeps its selected
            // background.
            if (!_activate)
            {
                TagIcon.SetSprite(_backgroundDeselectMouseover, false);
            }
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();

            if (!_activate)
            {
                TagIcon.SetSprite(_backgroundDeselect, false);
            }
        }

        public override void Activate()
        {
            base.Activate();

            StorageIcon.SetSprite(_unlockIconSelect, false);
            TagIcon.SetSprite(_backgroundSelect, false);

            // This runs on the next frame, after the group controller's Refresh has also redrawn
            // the tile group in the current frame.
            CoroutineNextFrame(RefreshSelectPad);
        }

        public override void Extension()
        {
            base.Extension();

            BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SpawnWindowFirstPopup(UIPopupNames.StorageExtensionsConfirm, null);
        }

        private void RefreshSelectPad()
        {
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(2000);
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();

            // An inactive tab shows the lock icon if it is locked and the unselected icon
            // otherwise; the background always returns to the plain inactive sprite.
            if (LockClick)    // 잠금된 상태
            {
                StorageIcon.SetSprite(_lockIcon, false);
            }
            else              // 해금된 상태
            {
                StorageIcon.SetSprite(_unlockIconDeselect, false);
            }

            TagIcon.SetSprite(_backgroundDeselect, false);
        }

        /// <summary>
        /// Lock and Unlock set LockClick, which the base tab's click handler reads to choose
        /// between switching tabs and calling Extension.
        /// </summary>
        public override void Lock()
        {
            LockClick = true;
            StorageIcon.SetSprite(_lockIcon, false);
        }

        public override void Unlock()
        {
            LockClick = false;
            StorageIcon.SetSprite(_unlockIconDeselect, false);
        }
    }
}
