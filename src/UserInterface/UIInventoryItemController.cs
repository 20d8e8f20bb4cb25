/*
 * Keeps the inventory popup's tiles in step with item data and handles drag and drop between bag
 * and relic slots. Three global events drive input. A begin-drag event carrying an item SID finds
 * that item in the popup's InventoryItems and starts a drag. A drop event places the dragged item
 * in the selected bag or relic tile. A swap-click event drops the dragged item into an occupied
 * tile, then picks up the item that was there. RefreshItems routes an item to bag, store,
 * equipment or relic display by its assigned slot and records it in InventoryItems, which the
 * click and swap paths search.
 */
using System.Linq;

using BeldeRen;

using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;

namespace ObmeRix.UserInterface
{
    public class UIInventoryItemController : XBehaviour
    {
        public UIInventoryPopup InventoryPopup;

        /// <summary>
        /// Read from GameApp on every access, so each call sees the profile selected at that
        /// moment.
        /// </summary>
        private VProfile ProfileInfo
        {
            get
            {
                return GameApp.GetSelectedProfile();
            }
        }

        private VCharacter CharacterInfo
        {
            get
            {
                return GameApp.GetSelectedCharacter();
            }
        }

        public override void AutoGetComponents()
        {
            InventoryPopup = this.FindFirstParentComponent<UIInventoryPopup>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<SlotTypes>.Register(GlobalEventType.ITEM_DROP, OnlyDrop);
            GlobalEvent<int>.Register(GlobalEventType.ITEM_BEGINDRAG, ClickItem);
            GlobalEvent<SlotTypes>.Register(GlobalEventType.ITEM_SWAP_SLOTCLICK, SwapSlotClick);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<SlotTypes>.Unregister(GlobalEventType.ITEM_DROP, OnlyDrop);
            GlobalEvent<int>.Unregister(GlobalEventType.ITEM_BEGINDRAG, ClickItem);
            GlobalEvent<SlotTypes>.Unregister(GlobalEventType.ITEM_SWAP_SLOTCLICK, SwapSlotClick);
        }

        #region Data Flow

        public void OnlyDrop(SlotTypes slotType)
        {
            switch (slotType)
            {
                case SlotTypes.Bag:
                    {
                        // Unlike the relic case, the bag check only requires a selected tile, so
                        // an occupied bag tile still passes. Slot types other than Bag and Relic
                        // are ignored.
                        if (TryBagDroppable() == true)
                        {
                            DropInBagItem(InventoryPopup.Bag.BagTileGroup.SelectTile);
                        }
                        else
                        {
                            Log.Warning(LogTags.InventoryPopup_DataFlow, "드롭가능여부 체크 결과 불가능입니다. NULL이거나 이미 해당 위치에 아이템이 존재합니다.");
                        }
                    }
                    break;
                case SlotTypes.Relic:
                    {
                        if (TryRelicDroppable() == true)
                        {
                            DropInRelicItem(InventoryPopup.Equip.RelicTileGroup.SelectTile);
                        }
                        else
                        {
                            Log.Warning(LogTags.InventoryPopup_DataFlow, "드롭가능여부 체크 결과 불가능입니다. NULL이거나 이미 해당 위치에 아이템이 존재합니다.");
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The same placement as OnlyDrop but with no check at all; the swap paths call it on tiles
        /// that already hold an item.
        /// </summary>
        public void DropItem(SlotTypes slotType)
        {
            switch (slotType)
            {
                case SlotTypes.Bag:
                    DropInBagItem(InventoryPopup.Bag.BagTileGroup.SelectTile);
                    break;
                case SlotTypes.Relic:
                    DropInRelicItem(InventoryPopup.Equip.RelicTileGroup.SelectTile);
                    break;
            }
        }

        private bool TryBagDroppable()
        {
            if (InventoryPopup.Bag.BagTileGroup.SelectTile == null)
            {
                return false;
            }

            return true;
        }

        private bool TryRelicDroppable()
        {
            UIRelicSlotTile selectTile = InventoryPopup.Equip.RelicTileGroup.SelectTile;
            if (selectTile == null)
            {
                return false;
            }

            // An occupied relic tile refuses a plain drop; replacing its item goes through
            // SwapSlotClick instead.
            if (selectTile.IsAssigned == true)
            {
                return false;
            }

            return true;
        }

        public void DropInBagItem(UIBagSlotTile bagTile)
        {
            VItem itemInfo = InventoryPopup.DragTargetItem.ItemInfo;
            // An item coming from storage is first moved back into the inventory data, so storage
            // no longer lists it. Only then is it given the bag index.
            if (ProfileInfo.Storage.Contains(itemInfo))
            {
                // 창고 데이터에서 할당 데이터 삭제 (인벤토리에 다시 포함시키기 전에 미리 Owner를 ''으로 초기화)
                ProfileInfo.Storage.MoveToInventory(itemInfo);
            }

            itemInfo.SetSlotIndex(bagTile.Index);
            bagTile.Assign(itemInfo);

            InventoryPopup.DragOff();
        }

        private void DropInRelicItem(UIRelicSlotTile relicTile)
        {
            VItem itemInfo = InventoryPopup.DragTargetItem.ItemInfo;
            // With no dragged item info, nothing is assigned and the drag stays on.
            if (itemInfo != null)
            {
                itemInfo.SetSlotIndex(relicTile.Index);
                relicTile.Assign(itemInfo);
                Log.Info(LogTags.Relic, "유물 장착 슬롯에 아이템을 할당합니다. 슬롯위치 : " + relicTile.Index);

                InventoryPopup.DragOff();
            }
        }

        #endregion


        #region UI Flow

        public void RefreshItems(VItem itemInfo)
        {
            if (itemInfo == null)
            {
                Log.Error("생성되지 않은 아이템 정보(NULL)를 초기화할 수 없습니다.");
                return;
            }

            // IsBagInItem has a side effect: a bag item whose index is -1 has its assigned slot
            // reset and is reported as not in the bag. The store test starts a separate if/else
            // chain, so a bag item is also checked against the later tests.
            if (IsBagInItem(itemInfo))
            {
                Log.Info(LogTags.UI_Inventory, " 아이템({0})을 가방에 할당합니다.", itemInfo.Name.ToLogString());
                RefreshBagSlotItem(itemInfo);
            }
            if (IsStoreInItem(itemInfo))
            {
                Log.Info(LogTags.UI_Inventory, " 아이템({0})을 창고에 할당합니다.", itemInfo.Name.ToLogString());
                RefreshBagSlotItem(itemInfo);
            }
            else if (IsEquipmentInItem(itemInfo))
            {
                // Equipment owned by another character is skipped entirely: it is neither shown
                // nor added to InventoryItems.
                if (itemInfo.Owner == CharacterInfo.Name)
                {
                    Log.Info(LogTags.UI_Inventory, " 아이템({0})을 착용합니다.", itemInfo.Name.ToLogString());
                    RefreshEquipmentSlotItem(itemInfo);
                }
            }
            else if (IsRelicInItem(itemInfo))
            {
                Log.Info(LogTags.UI_Inventory, " 아이템({0})을 유물에 할당합니다.", itemInfo.Name.ToLogString());
                RefreshRelicSlotItem(itemInfo);
            }
            else
            {
                // Fallback for items that match none of the tests. An index of -1 or above 29
                // sends the item to the ground. For example, index 12 is placed in bag slot 12
                // when its tab is the current one.
                if (itemInfo.SlotIndex == -1 || itemInfo.SlotIndex > 29)
                {
                    Log.Warning(LogTags.UI_Inventory, " 아이템({0})의 슬롯 인덱스({1})가 잘못되었습니다. 아이템을 버립니다.", itemInfo.Name.ToLogString(), itemInfo.SlotIndex);
                    UIInventoryHandler.ThrowGroundItem(itemInfo);
                }
                else
                {
                    Log.Info(LogTags.UI_Inventory, " 아이템({0})을 가방에 할당합니다.", itemInfo.Name.ToLogString());
                    RefreshBagSlotItem(itemInfo);
                }
            }
        }

        private void RefreshBagSlotItem(VItem itemInfo)
        {
            // Items belonging to a tab other than the one shown are neither placed nor added to
            // InventoryItems, so ClickItem cannot find them.
            if (InventoryPopup.Bag.TabGroup.IsCurrentTabType(itemInfo.ToggleSlotType))
            {
                SetItemInBag(itemInfo);

                AddInventoryItem(itemInfo);
            }
        }

        private void RefreshRelicSlotItem(VItem itemInfo)
        {
            if (itemInfo.SlotIndex != -1)
            {
                SetItemInRelic(itemInfo);
            }

            AddInventoryItem(itemInfo);
        }

        private void RefreshEquipmentSlotItem(VItem itemInfo)
        {
            SetEquipedItem(itemInfo);

            AddInventoryItem(itemInfo);
        }

        private bool IsEquipmentInItem(VItem itemInfo)
        {
            if (itemInfo.AssingedSlot != ItemAssingedSlots.EquipmentSlot)
            {
                return false;
            }
            return true;
        }

        private bool IsBagInItem(VItem setItem)
        {
            if (setItem.AssingedSlot != ItemAssingedSlots.BagSlot)
            {
                return false;
            }

            if (setItem.SlotIndex == -1)
            {
                setItem.ResetAssingedSlot();
                Log.Warning(LogTags.Item, "가방에 할당되었지만, 인덱스가 유효하지 않습니다. 이름:", setItem.Name.ToLogString(), " SID: ", setItem.SID);
                return false;
            }

            return true;
        }

        private bool IsRelicInItem(VItem setItem)
        {
            if (setItem.AssingedSlot != ItemAssingedSlots.EquipRelicSlot)
            {
                return false;
            }

            // A relic-slot item with no index is removed from the saved inventory when a character
            // is selected, and is reported as not a relic.
            if (setItem.SlotIndex == -1)
            {
                if (CharacterInfo != null)
                {
                    ProfileInfo.Inventory.RemoveItemToSave(setItem);
                }
                return false;
            }

            return true;
        }

        private bool IsStoreInItem(VItem setItem)
        {
            if (setItem.AssingedSlot == ItemAssingedSlots.StoreSlot)
            {
                return true;
            }

            return false;
        }

        public void SetItemInBag(VItem itemInfo)
        {
            if (itemInfo == null)
            {
                Log.Error("가방 안에 할당할 아이템의 정보가 올바르지 않습니다.");
                return;
            }

            Log.Info(LogTags.UI_Inventory, " 아이템({0})을 소지품의 슬롯 인덱스({1})에 할당합니다.", itemInfo.Name, itemInfo.SlotIndex);

            // A valid stored index is used as it is; only -1 goes on to the empty-slot search
            // below.
            if (itemInfo.SlotIndex != -1)
            {
                AssignInBagSlotTile(itemInfo, itemInfo.SlotIndex);
                return;
            }

            if (CharacterInfo != null)
            {
                // 잘못된 툴팁 슬롯연출 및 아이템 할당
                ItemAssingedSlots slot = itemInfo.AssingedSlot;
                // Only items assigned to the player or the store get a new slot: the first empty
                // index of the equipment tab. When there is none, the item is thrown to the
                // ground.
                if (slot == ItemAssingedSlots.Player || slot == ItemAssingedSlots.StoreSlot)
                {
                    int slotIndex = ProfileInfo.Inventory.GetEmptySlotIndex(ToggleSlotTypes.Equipment);
                    if (slotIndex == -1)
                    {
                        UIInventoryHandler.ThrowGroundItem(itemInfo);
                        return;
                    }

                    itemInfo.SetSlotIndex(slotIndex);
                    AssignInBagSlotTile(itemInfo, slotIndex);
                }
            }
        }

        private void AssignInBagSlotTile(VItem itemInfo, int slotIndex)
        {
            UIBagSlotTile slot = InventoryPopup.Bag.BagTileGroup.GetSlot(slotIndex);
            if (slot != null)
            {
                slot.Assign(itemInfo);
            }
        }

        private void SetItemInRelic(VItem itemInfo)
        {
            int slotIndex = itemInfo.SlotIndex;
            // The index goes straight into RelicSlotTiles with no range check, so it must lie
            // within that list.
            InventoryPopup.Equip.RelicTileGroup.RelicSlotTiles[slotIndex].Assign(itemInfo);
        }

        public void AddInventoryItem(VItem itemInfo)
        {
            if (itemInfo != null)
            {
                // Keeps InventoryItems free of duplicates, so refreshing the same item twice adds
                // it only once.
                if (!InventoryPopup.InventoryItems.Contains(itemInfo))
                {
                    InventoryPopup.InventoryItems.Add(itemInfo);
                }
            }
        }

        private void SetEquipedItem(VItem itemInfo)
        {
            ItemData sourceData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            // Only the first entry of EquipmentSlotTypes is checked. None there means nothing is
            // shown in an equipment slot.
            if (sourceData.EquipmentSlotTypes[0] == EquipmentSlotTypes.None)
            {
                return;
            }

            // 해당 창비 슬롯
            VItem equipedItemInfo = ProfileInfo.Inventory.FindEquiped(itemInfo.SID);
            // The target slot comes from the profile's equipped record found by SID, not from the
            // passed item. With no such record, nothing is assigned.
            if (equipedItemInfo != null)
            {
                UIEquipSlotTile equipmentSlot = InventoryPopup.Equip.UIEquipTileGroup.GetEquipmentSlot(equipedItemInfo.EquipedSlotType);
                if (equipmentSlot != null)
                {
                    equipmentSlot.Assign(itemInfo);
                }
            }
        }
        #endregion


        #region Input Flow

        public void ClickItem(int itemSID)
        {
            VItem[] aloneArray = InventoryPopup.InventoryItems.ToArray();
            if (aloneArray != null)
            {
                // Searches a copy of InventoryItems, and the first item with a matching SID is
                // used. An SID not in the list does nothing.
                VItem itemInfo = aloneArray.FirstOrDefault(i => i.SID == itemSID);
                if (itemInfo != null)
                {
                    // Only bag and relic items start a mouse-controller drag, but DragOn runs for
                    // any item found, equipment included.
                    if (itemInfo.AssingedSlot == ItemAssingedSlots.BagSlot)
                    {
                        InventoryPopup.MouseController.DragClickBagSlotItem(itemInfo);
                    }
                    else if (itemInfo.AssingedSlot == ItemAssingedSlots.EquipRelicSlot)
                    {
                        InventoryPopup.MouseController.DragClickRelicSlotItem(itemInfo);
                    }

                    InventoryPopup.DragOn();
                    Log.Info(LogTags.InventoryPopup_DataFlow, "{0} (SID: {1})을 클릭합니다.", itemInfo.Name.GetString(), itemInfo.SID);
                }
            }
        }
        #endregion


        #region SwapSlotClick
        public void SwapSlotClick(SlotTypes slotType)
        {
            switch (slotType)
            {
                case SlotTypes.Bag:
                    {
                        // Slot types other than Bag and Relic are ignored.
                        SwapClickInBagSlot(slotType, InventoryPopup.Bag.BagTileGroup);
                    }
                    break;
                case SlotTypes.Relic:
                    {
                        SwapClickInRelic(slotType, InventoryPopup.Equip.RelicTileGroup);
                    }
                    break;
            }
        }

        private void SwapClickInBagSlot(SlotTypes slotType, UIInvenBagTileGroup tileGroup)
        {
            UIBagSlotTile bagSlotTile = tileGroup.SelectTile;
            if (bagSlotTile == null)
            {
                return;
            }

            VProfile profileInfo = GameApp.GetSelectedProfile();
            if (profileInfo == null)
            {
                return;
            }

            // The tile's item is looked up in the profile by the current tab and the tile index,
            // so the tile must belong to the tab being shown.
            VItem slotItemData = profileInfo.Inventory.GetBagSlotItem(InventoryPopup.Bag.TabGroup.CurrentTabType, bagSlotTile.Index);
            if (slotItemData == null)
            {
                return;
            }

            VItem[] aloneArray = InventoryPopup.InventoryItems.ToArray();
            for (int i = 0; i < aloneArray.Length; i++)
            {
                // Compared by reference, so the profile's item must be the very object held in
                // InventoryItems. DropItem first places the dragged item in the selected tile,
                // then ClickItem starts dragging the item that was there, which completes the
                // swap.
                if (aloneArray[i] == slotItemData)
                {
                    DropItem(slotType);
                    ClickItem(aloneArray[i].SID);
                    Log.Info(LogTags.InventoryPopup_DataFlow, "(장착된)" + slotItemData.Name.GetString() + "과 (장착할)" + bagSlotTile.AssignedItemInfo.Name.GetString() + "이 서로 스왑됩니다.");
                    return;
                }
            }
        }

        private void SwapClickInRelic(SlotTypes slotType, UIRelicSlotTileGroupController tileGroup)
        {
            UIRelicSlotTile relicSlotTile = tileGroup.SelectTile;
            if (relicSlotTile == null)
            {
                return;
            }

            VProfile profileInfo = GameApp.GetSelectedProfile();
            if (profileInfo == null)
            {
                return;
            }

            VItem slotItemData = profileInfo != null ? profileInfo.Inventory.GetEquipedRelicSlotItem(relicSlotTile.Index) : null;
            if (slotItemData == null)
            {
                return;
            }

            // The same order as the bag swap: drop into the occupied relic tile, then pick up its
            // former item by SID.
            VItem itemInfo = InventoryPopup.InventoryItems.FirstOrDefault(i => i == slotItemData);
            if (itemInfo != null)
            {
                DropItem(slotType);
                ClickItem(itemInfo.SID);
                Log.Info(LogTags.InventoryPopup_DataFlow, "(장착된)" + slotItemData.Name.GetString() + "과 (장착할)" + relicSlotTile.AssignedItemInfo.Name.GetString() + "이 서로 스왑됩니다.");
            }
        }
        #endregion
    }
}
