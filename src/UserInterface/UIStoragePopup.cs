/*
 * Storage NPC popup that links a tab group, a slot tile group and a sort button. Awake registers
 * the sort callback and sets up the tabs, Open always shows the first storage tab, and LogicUpdate
 * polls controller buttons to switch tabs or sort.
 */
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {
    public class UIStoragePopup : UINPCPopup {
        public UIStorageTabGroupController TabGroupController;
        public UIStorageSlotTileGroup TileGroup;
        public UIBagSorting SortingButton;

        /// <summary>
        /// Fills the public fields from child objects. Awake needs SortingButton and
        /// TabGroupController to be set, either here or beforehand.
        /// </summary>
        public override void AutoGetComponents() {
            TabGroupController = GetComponentInChildren<UIStorageTabGroupController>();
            TileGroup = GetComponentInChildren<UIStorageSlotTileGroup>();
            PointerEvents = GetComponentsInChildren<TSUIPointerEvent>();
            SortingButton = GetComponentInChildren<UIBagSorting>();
        }

        protected override void Awake() {
            base.Awake();
            SetBagSortButton();
            TabGroupController.Setup();
        }

        public void SetBagSortButton() {
            SortingButton.RegisterOnClickUpCallback(Sorting);
        }

        /// <summary>
        /// Sorting only happens while the cursor is in its Normal state. The current tab is then
        /// refreshed so the tiles show the new order.
        /// </summary>
        public void Sorting() {
            if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal) {
                SortingButton.StorageSorting();
                TabGroupController.Refresh(TabGroupController.CurrentTabType);
            }
        }

        /// <summary>
        /// Input is read only while the popup is not deactivated and no popup window is open on top
        /// of it. Tab switches fire on button-down; sorting fires on button-up.
        /// </summary>
        public override void LogicUpdate() {
            base.LogicUpdate();
            if (DeactivateMode == false) {
                if (XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstName == UIPopupNames.None) {
                    if (Singleton<TSInputManager>.Instance.UILowPreviousButton.CheckState(ButtonStates.ButtonDown)) {
                        TabGroupController.PreviousTab();
                    }
                    if (Singleton<TSInputManager>.Instance.UILowNextButton.CheckState(ButtonStates.ButtonDown)) {
                        TabGroupController.NextTab();
                    }
                    if (Singleton<TSInputManager>.Instance.SortingButton.CheckState(ButtonStates.ButtonUp)) {
                        Sorting();
                    }
                }
            }
        }

        /// <summary>
        /// Every time the popup opens, it resets to the Storage1 tab, whatever tab was shown
        /// before.
        /// </summary>
        public override void Open() {
            base.Open();
            TabGroupController.Refresh(ToggleSlotTypes.Storage1);
        }
    }
}
