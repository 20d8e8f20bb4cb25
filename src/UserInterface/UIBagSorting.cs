/*
 * Reorders the items in the inventory's current bag tab or in the storage's current tab. Each
 * button handler collects the tab's items and sorts them in place by level, then by item
 * subcategory, using selection sorts. It then writes each item's new list position back as its
 * slot index, so position 0 becomes slot 0. The bag handler also refreshes the inventory popup so
 * it shows the new order.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIBagSorting : XButton
    {
        /// <summary>
        /// Calls GetSelectedProfile again on every access.
        /// </summary>
        protected VProfile ProfileInfo => GameApp.GetSelectedProfile();

        /// <summary> 버튼 클릭 </summary>
        public void BagSorting()
        {
            VProfile profileInfo = GameApp.GetSelectedProfile();
            if (profileInfo == null)
            {
                Log.Warning(LogTags.UI_Inventory, "프로필 세이브 데이터를 찾을 수 없습니다. 인벤토리 내 아이템을 정렬할 수 없습니다.");
                return;
            }

            // 현재 가방 보여지는 Popup 찾기
            UIInventoryPopup inventory = XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup as UIInventoryPopup;
            // The bag is only sorted while the right-side popup is the inventory.
            if (inventory == null)
            {
                Log.Warning(LogTags.UI_Inventory, "인벤토리 팝업을 찾을 수 없습니다. 인벤토리 내 아이템을 정렬할 수 없습니다.");
                return;
            }

            List<VItem> itemInfos = new List<VItem>();
            // Slot numbers of the items in the open bag tab. A null result stops the sort, while
            // an empty array sorts nothing but still reaches the refresh.
            int[] slotNumberss = profileInfo.Inventory.IncludeItemsByToggle(inventory.Bag.TabGroup.CurrentTabType);
            if (slotNumberss == null)
            {
                Log.Warning(LogTags.UI_Inventory, "인벤토리 현재 탭({0})에 아이템을 찾을 수 없습니다. 인벤토리 내 아이템을 정렬할 수 없습니다.",
                    inventory.Bag.TabGroup.CurrentTabType);
                return;
            }

            if (slotNumberss.Length > 0)
            {
                for (int i = 0; i < slotNumberss.Length; i++)
                {
                    VItem itemInfo = profileInfo.Inventory.GetBagSlotItem(inventory.Bag.TabGroup.CurrentTabType, slotNumberss[i]);
                    itemInfos.Add(itemInfo);
                }
            }

            // The level pass runs first and the subcategory pass second; the second pass's output
            // is the final order.
            SelectionSortLevel(ref itemInfos);
            SelectionSortType(ref itemInfos);

            for (int i = 0; i < itemInfos.Count; i++)
            {
                // Slot indices are rewritten densely from 0, so gaps left by empty slots close up.
                itemInfos[i].SetSlotIndex(i);
            }

            inventory.RefreshAllItems();
        }

        /// <summary> 버튼 클릭 </summary>
        public void StorageSorting()
        {
            UIStoragePopup storagePopupController = XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup as UIStoragePopup;
            if (storagePopupController != null)
            {
                // Does nothing unless the left popup is storage and the current tab's items pass
                // IsValid; indices are then rewritten from 0 as in the bag.
                VItem[] itemInfos = ProfileInfo.Storage.GetItem(storagePopupController.TabGroupController.CurrentTabType);
                if (itemInfos.IsValid())
                {
                    List<VItem> itemInfoList = itemInfos.ToList();
                    SelectionSortLevel(ref itemInfoList);
                    SelectionSortType(ref itemInfoList);

                    for (int i = 0; i < itemInfoList.Count; i++)
                    {
                        itemInfoList[i].SlotIndex = i;
                    }
                }
            }
        }

        /// <summary> 소지품 내 아이템을 레벨에 따라 정렬 한다. </summary>
        public void SelectionSortLevel(ref List<VItem> itemInfos)
        {
            Log.Info(LogTags.UI_Inventory, "소지품 내 아이템을 레벨에 따라 정렬합니다. Count:{0} ", itemInfos.Count);

            // Selection sort by ascending Level. For levels 5, 2, 8, 2 the passes give 2, 5, 8, 2,
            // then 2, 2, 8, 5, then 2, 2, 5, 8. Lists of zero or one item skip the loop, since
            // Count - 1 is at most 0.
            for (int index = 0; index < itemInfos.Count - 1; index++)
            {
                int min = index;

                for (int index2 = (index + 1); index2 < itemInfos.Count; index2++)
                {
                    // Strict less-than keeps the first of several equal minimums.
                    if (itemInfos[index2].Level < itemInfos[min].Level)
                    {
                        min = index2;
                    }
                }

                if (min != index)
                {
                    VItem temp = itemInfos[min];
                    itemInfos[min] = itemInfos[index];
                    itemInfos[index] = temp;
                }
            }
        }

        /// <summary> 소지품 내 아이템을 종류에 따라 정렬 한다. </summary>
        public void SelectionSortType(ref List<VItem> itemInfos)
        {
            Log.Info(LogTags.UI_Inventory, "소지품 내 아이템을 종류에 따라 정렬합니다. Count:{0} ", itemInfos.Count);

            for (int index = 0; index < itemInfos.Count - 1; index++)
            {
                int min = index;

                for (int index2 = (index + 1); index2 < itemInfos.Count; index2++)
                {
                    // Subcategory comes from the item data table, looked up by name for both items
                    // on every comparison, and is compared as an integer.
                    ItemData itemData2 = JsonDataManager.FindItemDataClone(itemInfos[index2].Name);
                    ItemData itemData = JsonDataManager.FindItemDataClone(itemInfos[min].Name);
                    if (itemData2.SubCategory.ToInt() < itemData.SubCategory.ToInt())
                    {
                        min = index2;
                    }
                }

                if (min != index)
                {
                    VItem temp = itemInfos[min];
                    itemInfos[min] = itemInfos[index];
                    itemInfos[index] = temp;
                }
            }
        }

        /// <summary> 소지품 내 아이템을 등급에 따라 정렬 한다. </summary>
        public void SelectionSortGrade(ref List<VItem> itemInfos)
        {
            Log.Info(LogTags.UI_Inventory, "소지품 내 아이템을 등급에 따라 정렬합니다. Count:{0} ", itemInfos.Count);

            for (int index = 0; index < itemInfos.Count - 1; index++)
            {
                int min = index;

                for (int index2 = (index + 1); index2 < itemInfos.Count; index2++)
                {
                    // The same selection sort, ordering by the integer value of Grade with the
                    // lowest first.
                    if (itemInfos[index2].Grade.ToInt() < itemInfos[min].Grade.ToInt())
                    {
                        min = index2;
                    }
                }

                if (min != index)
                {
                    VItem temp = itemInfos[min];
                    itemInfos[min] = itemInfos[index];
                    itemInfos[index] = temp;
                }
            }
        }
    }
}
