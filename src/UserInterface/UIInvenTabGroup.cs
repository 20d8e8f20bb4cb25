/*
 * Inventory tab group that starts on the Equipment tab. On each refresh it redraws every item in
 * the inventory popup, adjusts the gamepad selection index and switches the bag between its tile
 * grid and its rune group. The popup is fetched from the UI manager on every access, and the
 * null-conditional calls let a refresh go through when no inventory popup exists. The pad index is
 * not adjusted while the Book of Runes is the first window.
 */
using Rewired;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIInvenTabGroup : UITabGroupController
    {
        public UIInventoryPopup InventoryPopup
        {
            get
            {
                return XStaticBehaiour<UIManager>.Instance.PopupManager.InventoryPopup;
            }
        }

        public override void AutoGetComponents()
        {
            Tabs = GetComponentsInChildren<UIInvenTab>();
        }

        protected override void Awake()
        {
            base.Awake();

            CurrentTabType = ToggleSlotTypes.Equipment;
        }

        public override void Refresh(ToggleSlotTypes slotType)
        {
            base.Refresh(slotType);
            InventoryPopup?.RefreshAllItems();

            if (XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstName != UIPopupNames.BookOfRunes)
            {
                RefreshPadSelectIndex();
            }

            ShowSlotImages(slotType);
        }
        // 패드 셀렉트 인덱스 갱신하기
        public void RefreshPadSelectIndex()
        {
            // Only joystick input moves the selection; with other controllers the current index is
            // kept.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick)
            {
                // Example: index 30 jumps to 64 on the Rune tab and to 24 on any other tab. Index
                // 70 off the Rune tab fails this check, passes the next one and goes to 24. Index
                // 10 is left alone.
                if (CheckLastBagInSelectIndex())
                {
                    // Reads CurrentTabType, not the slotType passed to Refresh, so it uses the tab
                    // state as it stands after base.Refresh.
                    if (CurrentTabType == ToggleSlotTypes.Rune)
                    {
                        XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(64);
                    }
                    else
                    {
                        XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(24);
                    }
                }
                // 현재 셀렉트 인덱스가 마지막 룬 슬롯이라면
                else if (CheckLastRuneSlotInSelectIndex())
                {
                    if (CurrentTabType != ToggleSlotTypes.Rune)
                    {
                        XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(24);
                    }
                }
            }
        }

        private bool CheckLastBagInSelectIndex()
        {
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.CurrentIndex >= 24
                && XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.CurrentIndex < 64)
            {
                return true;
            }
            return false;
        }

        private bool CheckLastRuneSlotInSelectIndex()
        {
            // Indices 24 to 63 are caught by CheckLastBagInSelectIndex first, so in
            // RefreshPadSelectIndex this check only decides for 64 and above.
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.CurrentIndex >= 24)
            {
                return true;
            }
            return false;
        }

        private void ShowSlotImages(ToggleSlotTypes slotType)
        {
            // The Rune tab hides the bag tiles and shows the rune group; every other tab does the
            // reverse.
            if (slotType == ToggleSlotTypes.Rune)
            {
                InventoryPopup?.Bag.BagTileGroup.HideSlotTile();
                InventoryPopup?.Bag.RuneGroup.Show();
            }
            else
            {
                InventoryPopup?.Bag.BagTileGroup.ShowSlotTile();
                InventoryPopup?.Bag.RuneGroup.Hide();
            }
        }
    }
}
