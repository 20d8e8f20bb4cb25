/*
 * Holds the compare-items area and the shortcut hint controller of an item details panel, and
 * picks which set of shortcuts the hint shows for an item. The choice depends on which left-side
 * popup is open and whether the item is currently equipped.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsAdd : XBehaviour
    {
        public UIItemDetailsCompareItems CompareItems;
        public UIItemDetailsShortcutController ShortcutController;

        public override void AutoGetComponents()
        {
            ShortcutController = GetComponentInChildren<UIItemDetailsShortcutController>();
            // The compare area is found at a fixed child path.
            CompareItems = TSComponentEx.FindComponent<UIItemDetailsCompareItems>(this, "Rect/#Compare Items");
        }

        public void Clear()
        {
            CompareItems.SetActive(false);
            CompareItems.Clear();
        }

        public void RefreshShortcut(VItem itemInfo)
        {
            // Without a selected profile, the shortcuts are left as they were.
            VProfile profileInfo = GameApp.GetSelectedProfile();
            if (profileInfo == null)
            {
                return;
            }

            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);

            // Checks run in priority order: engraving, book of runes, storage, equipped, shop,
            // then the plain bag set; the first match wins.
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.ItemEngraving)
            {
                ShortcutController.Refresh(itemData.Type, ItemDetailsShortcutTypes.EngravingByInventory);
                return;
            }

            if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.BookOfRunes)
            {
                ShortcutController.Refresh(itemData.Type, ItemDetailsShortcutTypes.BookOfRunesByInventory);
                return;
            }

            if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.Storage)
            {
                // In storage, equipped items show the equipped set instead of the storage set.
                if (profileInfo.Inventory.FindEquiped(itemInfo.SID) != null)
                {
                    ShortcutController.Refresh(itemData.Type, ItemDetailsShortcutTypes.Equiped);
                    return;
                }

                ShortcutController.Refresh(itemData.Type, ItemDetailsShortcutTypes.StorageByInventory);
                return;
            }

            if (profileInfo.Inventory.FindEquiped(itemInfo.SID) != null)
            {
                // An equipped item that is not equipment leaves the shortcuts unchanged.
                if (itemData.Type == ItemTypes.Equipment)
                {
                    ShortcutController.Refresh(itemData.Type, ItemDetailsShortcutTypes.Equiped);
                }
                return;
            }

            if (XStaticBehaiour<UIManager>.Instance.PopupManager.IsLeftShopPopup)
            {
                ShortcutController.Refresh(itemData.Type, ItemDetailsShortcutTypes.SellByInventoryBag);
                return;
            }

            ShortcutController.Refresh(itemData.Type, ItemDetailsShortcutTypes.Bag);
        }

        /// <summary>
        /// Skips the popup checks and applies the given shortcut type directly.
        /// </summary>
        public void RefreshShortcut(VItem itemInfo, ItemDetailsShortcutTypes shortcutType)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            ShortcutController.Refresh(itemData.Type, shortcutType);
        }

        public void HideText()
        {
            ShortcutController.SetActive(false);
        }

        public void ShowText()
        {
            ShortcutController.SetActive(true);
        }
    }
}
