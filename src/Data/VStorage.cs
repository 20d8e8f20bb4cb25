/*
 * Holds the items kept in storage, split into tabs named by ToggleSlotTypes, each with slot
 * indexes 0 to 49, plus the unlocked tabs stored as enum names, with Storage1 unlocked on
 * construction. Add and Remove take their tab from the storage popup when it is open on the left,
 * and fall back to Storage1 when it is not. Adding a new item takes it out of the selected
 * profile's inventory, tags it with tab, storage slot and index, appends it and raises
 * ITEM_STORAGE_ADD. Remove raises ITEM_STORAGE_REMOVE, and MoveToInventory hands an item back to
 * the inventory before removing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class VStorage
    {
        public List<string> UnlockedTabs = new List<string>(); // 창고 탭 유무
        public List<VItem> StorageItems = new List<VItem>(); // 창고에 보관된 아이템

        // 생성자
        //================================================================================
        public VStorage()
        {
            // Every new instance starts with Storage1 unlocked.
            SetupDefaultTab();
        }

        // 로드
        //================================================================================
        public void OnLoadGameData()
        {
            for (int i = 0; i < StorageItems.Count; ++i)
            {
                // Each stored item rebuilds its own runtime state after loading.
                StorageItems[i].OnLoadGameData();
            }
        }

        // 추가
        //================================================================================
        public void Add(VItem itemInfo)
        {
            ToggleSlotTypes toggleSlot = GetTabName();
            // The lowest free slot in the current tab, or -1 when all 50 are taken, which the
            // overload below rejects with a warning.
            int index = GetEmptyIndex(toggleSlot);
            Add(itemInfo, index);
        }

        public void Add(VItem itemInfo, int slotIndex)
        {
            ToggleSlotTypes toggleSlot = GetTabName();
            if (slotIndex == -1)
            {
                Log.Warning(LogTags.Item, "{0}번째 창고에 아이템({1}, SID:{2})을 등록할 수 없습니다. 창고가 가득 찼습니다.", toggleSlot, itemInfo.Name.ToLogString(), itemInfo.SID);
                return;
            }

            // Only an item not already in storage is pulled out of the inventory and appended;
            // one already stored just moves to the new slot in this tab.
            if (Contains(itemInfo.SID) == false)
            {
                // 보관하려는 아이템을 현재 인벤토리에서 제거한다.
                GameApp.GetSelectedProfile().Inventory.RemoveItem(itemInfo);
                itemInfo.SetToggleSlot(toggleSlot);
                itemInfo.SetAssingedSlot(ItemAssingedSlots.StorageSlot);
                itemInfo.SetSlotIndex(slotIndex);

                // The item is fully tagged with tab, storage slot and index before it is appended,
                // so the ITEM_STORAGE_ADD event carries its final placement.
                StorageItems.Add(itemInfo);

                Log.Info(LogTags.Item, "{0}번째 창고에 아이템({1}, SID:{2}, Slot:Index{3})을 등록합니다.", toggleSlot, itemInfo.Name.ToLogString(), itemInfo.SID, itemInfo.SlotIndex);
                GlobalEvent<VItem>.Send(GlobalEventType.ITEM_STORAGE_ADD, itemInfo);
            }
            else
            {
                // An item that is already stored only moves; a negative index other than -1 leaves
                // it where it is and sends no event.
                if (slotIndex >= 0)
                {
                    itemInfo.SetToggleSlot(toggleSlot);
                    itemInfo.SetSlotIndex(slotIndex); // 슬롯을 갱신
                    itemInfo.SetAssingedSlot(ItemAssingedSlots.StorageSlot);

                    Log.Info(LogTags.Item, "{0}번째 창고에 아이템({1}, SID:{2}, Slot:Index{3})을 등록합니다.", toggleSlot, itemInfo.Name.ToLogString(), itemInfo.SID, itemInfo.SlotIndex);
                    GlobalEvent<VItem>.Send(GlobalEventType.ITEM_STORAGE_ADD, itemInfo);
                };
            }
        }

        // 제거
        //================================================================================
        public void Remove(VItem itemInfo)
        {
            ToggleSlotTypes tabName = GetTabName();
            // The log and the removal event go out even if the item was not in the list, and the
            // logged tab is the popup's current tab, not necessarily the item's own.
            StorageItems.Remove(itemInfo);

            Log.Info(LogTags.Item, "{0}번째 창고에서 아이템({1}, SID:{2}, Slot:Index{3})을 등록 해제합니다.", tabName, itemInfo.Name.ToLogString(), itemInfo.SID, itemInfo.SlotIndex);
            GlobalEvent<VItem>.Send(GlobalEventType.ITEM_STORAGE_REMOVE, itemInfo);
        }

        // 탭 구분
        //================================================================================
        private ToggleSlotTypes GetTabName()
        {
            // The popup's current tab is used only while the storage popup is the left popup.
            if (UIManager.Instance.PopupManager.LeftPopupName == UIPopupNames.Storage)
            {
                UIStoragePopup popup = UIManager.Instance.PopupManager.LeftPopup as UIStoragePopup;
                if (popup != null)
                {
                    return popup.TabGroupController.CurrentTabType;
                }
            }
            return ToggleSlotTypes.Storage1;
        }

        //  검사
        //================================================================================
        public bool Contains(VItem itemInfo)
        {
            // Checks the item itself with the list's equality test, unlike Contains(SID), which
            // matches any stored item with that SID.
            if (StorageItems.Contains(itemInfo))
            {
                return true;
            }
            return false;
        }

        /// <summary> 보관 중인 아이템의 SID를 검사하여 true/false범위에서 반환 </summary>
        public bool Contains(SID itemSID)
        {
            return StorageItems.FirstOrDefault(x => x.SID == itemSID) != null;
        }

        /// <summary> 아이템의 SID를 검사하여 true/false범위에서 반환 </summary>
        public bool Contains(SID itemSID, ToggleSlotTypes toggleSlotType)
        {
            // Only the first stored item with this SID is checked against the tab.
            var item = StorageItems.FirstOrDefault(x => x.SID == itemSID);
            if (item != null && item.ToggleSlotType == toggleSlotType)
            {
                return true;
            }
            return false;
        }

        //  찾기
        //================================================================================
        /// <summary> 보관 중인 아이템을 SID로 찾아 반환 </summary>
        public VItem Find(SID itemSID)
        {
            return StorageItems.FirstOrDefault(x => x.SID == itemSID);
        }

        public VItem[] GetItem(ToggleSlotTypes toggleSlot)
        {
            var items = StorageItems.FindAll(x => x.ToggleSlotType == toggleSlot);
            if (items != null)
            {
                if (items.Count > 1)
                {
                    // Items come back in ascending SlotIndex order.
                    return items.OrderBy(person => person.SlotIndex).ToArray();
                }
                else if (items.Count > 0)
                {
                    return items.ToArray();
                }
            }
            // An empty tab yields null rather than an empty array, so callers must check for null.
            return null;
        }

        /// <summary> 비어있는 인덱스를 검사하여 반환</summary>
        private int GetEmptyIndex(ToggleSlotTypes toggleSlot)
        {
            List<VItem> items = StorageItems.FindAll(x => x.ToggleSlotType == toggleSlot);

            List<int> slotIndexArr = new List<int>();
            for (int i = 0; i < items.Count; ++i)
            {
                slotIndexArr.Add(items[i].SlotIndex);
            }

            const int MaxIndex = 50;
            // Takes the lowest unused index: with slots 0, 1 and 3 taken the result is 2.
            for (int i = 0; i < MaxIndex; ++i)
            {
                if (slotIndexArr.Contains(i) == false)
                {
                    return i;
                }
            }

            return -1;
        }

        // 인벤토리로 꺼내기
        //================================================================================
        public void MoveToInventory(VItem itemInfo)
        {
            // Nothing happens unless the item is stored here and TryTakeItem accepts its name.
            if (Contains(itemInfo) && UIInventoryHandler.TryTakeItem(itemInfo.Name))
            {
                // The tab is switched to Equipment before TakeItem receives the item, and Remove
                // then drops it from storage and raises the removal event.
                itemInfo.SetToggleSlot(ToggleSlotTypes.Equipment);

                UIInventoryHandler.TakeItem(itemInfo);
                Remove(itemInfo);
            }
        }

        // 창고 탭 개방 여부
        //================================================================================
        // 초기화 - 기본 상자는 언락
        private void SetupDefaultTab()
        {
            UnlockedTabs.Add(ToggleSlotTypes.Storage1.ToString());
        }

        // 개방 여부 검사
        public bool CheckUnlocked(ToggleSlotTypes toggleSlotType)
        {
            // Tabs are compared by enum name, the same form that SetupDefaultTab and UnlockTab
            // store.
            return UnlockedTabs.Contains(toggleSlotType.ToString());
        }

        /// <summary>
        /// Unlocks tabs strictly in order, Storage2 then Storage3; once both are open further calls
        /// unlock nothing. Either way the open storage's tabs are told to refresh.
        /// </summary>
        public void UnlockTab()
        {
            if (!CheckUnlocked(ToggleSlotTypes.Storage2))
            {
                UnlockedTabs.Add(ToggleSlotTypes.Storage2.ToString());
            }
            else if (!CheckUnlocked(ToggleSlotTypes.Storage3))
            {
                UnlockedTabs.Add(ToggleSlotTypes.Storage3.ToString());
            }

            GlobalEvent.Send(GlobalEventType.ITEM_STORAGE_EXTENSIONS);
        }
    }
}
