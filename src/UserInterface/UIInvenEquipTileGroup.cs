/*
 * Owns the equipment slot tiles of the inventory popup. It carries out equip, unequip and drag
 * moves between those tiles, the player's profile inventory and the bag. Tiles call Equip on a
 * drop and BeginDragItem on a pick-up. Both change the profile through VProfile.Inventory and then
 * update tiles through Assign or Unassign, while Popup handles the drag visual and drag mode.
 * Global equip, unequip and rune-book upgrade events keep the tiles in line with changes made
 * elsewhere, and tiles are matched to those events by item SID.
 */
using System.Linq;

using UnityEngine;

using BeldeRen;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Data.Game;

namespace ObmeRix.UserInterface
{
    public class UIInvenEquipTileGroup : BeldeRen.XBehaviour
    {
        public UIInventoryPopup Popup;
        /// <summary>
        /// Filled from children in AutoGetComponents; array order decides each tile's Index and
        /// which tile a slot-type lookup returns when two tiles share a type.
        /// </summary>
        public UIEquipSlotTile[] EquipSlotTiles;

        public override void AutoGetComponents()
        {
            EquipSlotTiles = GetComponentsInChildren<UIEquipSlotTile>();
            Popup = this.FindFirstParentComponent<UIInventoryPopup>();
        }

        protected void Awake()
        {
            // AutoGetComponents() 에서 처리 X
            for (int i = 0; i < EquipSlotTiles.Length; i++)
            {
                // Index follows child order in the hierarchy, so reordering the tiles changes
                // their indices.
                EquipSlotTiles[i].Index = i;
            }
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            // Each registration has a matching Unregister with the same handler below, so the
            // tiles stop reacting once the group unregisters.
            GlobalEvent<VItem>.Register(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UPGRADE, OnUpgradeLegendaryItem);
            GlobalEvent<VItem>.Register(GlobalEventType.GAME_DATA_PLAYER_EQUIP_ITEM, OnEquipItem);
            GlobalEvent<VItem>.Register(GlobalEventType.GAME_DATA_PLAYER_UNEQUIP_ITEM, OnUnequipItem);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<VItem>.Unregister(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UPGRADE, OnUpgradeLegendaryItem);
            GlobalEvent<VItem>.Unregister(GlobalEventType.GAME_DATA_PLAYER_EQUIP_ITEM, OnEquipItem);
            GlobalEvent<VItem>.Unregister(GlobalEventType.GAME_DATA_PLAYER_UNEQUIP_ITEM, OnUnequipItem);
        }

        private void OnUpgradeLegendaryItem(VItem itemInfo)
        {
            RefreshLegendaryIcon();
        }

        /// <summary>
        /// Assigns the item to every tile whose current SID equals the item's; an empty tile
        /// reports SID 0 and so matches only an item with SID 0.
        /// </summary>
        private void OnEquipItem(VItem itemInfo)
        {
            for (int i = 0; i < EquipSlotTiles.Length; i++)
            {
                if (EquipSlotTiles[i].ItemSID != itemInfo.SID)
                {
                    continue;
                }

                EquipSlotTiles[i].Assign(itemInfo);
            }
        }

        /// <summary>
        /// Clears every tile currently holding this SID and leaves tiles holding other items alone.
        /// </summary>
        private void OnUnequipItem(VItem itemInfo)
        {
            for (int i = 0; i < EquipSlotTiles.Length; i++)
            {
                if (EquipSlotTiles[i].ItemSID != itemInfo.SID)
                {
                    continue;
                }

                EquipSlotTiles[i].Unassign();
            }
        }

        private void RefreshLegendaryIcon()
        {
            // Nothing is redrawn when DataValidator rejects the tile array.
            if (DataValidator.IsValid(EquipSlotTiles))
            {
                for (int i = 0; i < EquipSlotTiles.Length; i++)
                {
                    EquipSlotTiles[i].RefreshImages();
                }
            }
        }

        /// <summary>
        /// Returns the first tile whose slot type matches, or null, the same result GetSlotTile
        /// gives.
        /// </summary>
        public UIEquipSlotTile GetEquipmentSlot(EquipmentSlotTypes slotType)
        {
            UIEquipSlotTile tile = EquipSlotTiles.FirstOrDefault(i => i.EquipmentSlotType == slotType);

            if (tile != null)
            {
                return tile;
            }

            return null;
        }

        public UIEquipSlotTile GetSlotTile(EquipmentSlotTypes slotType)
        {
            for (int i = 0; i < EquipSlotTiles.Length; i++)
            {
                if (EquipSlotTiles[i].EquipmentSlotType != slotType)
                {
                    continue;
                }

                return EquipSlotTiles[i];
            }

            return null;
        }

        /// <summary>
        /// Empty tiles are skipped before the SID test, so here SID 0 never matches an empty tile,
        /// unlike in the event handlers.
        /// </summary>
        public UIEquipSlotTile GetEquipedSlot(SID itemSID)
        {
            for (int i = 0; i < EquipSlotTiles.Length; i++)
            {
                if (EquipSlotTiles[i].IsAssigned == false)
                {
                    continue;
                }

                if ((SID)EquipSlotTiles[i].ItemSID != itemSID)
                {
                    continue;
                }

                return EquipSlotTiles[i];
            }

            return null;
        }

        /// <summary>
        /// Steps in order: spawn the drag visual, remove the item from the profile, clear the
        /// item's slot tags and turn drag mode on, then refresh the equipment tab. The calling tile
        /// unassigns itself afterwards.
        /// </summary>
        public void BeginDragItem(VItem itemInfo)
        {
            Popup.SpawnDragTargetItem(itemInfo);

            Unequip(itemInfo);
            RefreshBeginController(itemInfo);
            Popup.Bag.TabGroup.Refresh(ToggleSlotTypes.Equipment);
        }

        public void UnassignAllItemsOfSlot()
        {
            Log.Info(LogTags.UI_Inventory, "소지품의 모든 착용 슬롯을 비웁니다.");

            for (int i = 0; i < EquipSlotTiles.Length; i++)
            {
                EquipSlotTiles[i].Unassign();
            }
        }

        /// <summary>
        /// Asks the profile which slot this item fits for the selected character. It returns true
        /// only when that slot isn't None, and the out value is None when there is no profile or
        /// character.
        /// </summary>
        public bool TryEquipable(VItem itemInfo, out EquipmentSlotTypes equipmentSlotType)
        {
            VProfile gameProfileInfo = GameApp.GetSelectedProfile();
            VCharacter characterInfo = GameApp.GetSelectedCharacter();

            // 성공한 경우에는 해당하는 EquipmentSlotType 반환
            if (gameProfileInfo != null && characterInfo != null)
            {
                equipmentSlotType = gameProfileInfo.Inventory.GetEquipableSlot(itemInfo.Name, characterInfo.Name);
                if (equipmentSlotType != EquipmentSlotTypes.None)
                {
                    return true;
                }
            }
            // 실패한 경우에는 EquipmentSlotTypes.None 반환
            else
            {
                equipmentSlotType = EquipmentSlotTypes.None;
            }

            // 착용 실패
            return false;
        }

        /// <summary>
        /// If the target slot already holds an item (TrySwap), that item is moved to the bag before
        /// the new one is dropped in. Otherwise the wearable frame is hidden and the new item is
        /// dropped straight in.
        /// </summary>
        public void Equip(VItem itemInfo, EquipmentSlotTypes equipSlotType)
        {
            Log.Info(LogTags.Item, "아이템({0})을 슬롯({1})에 착용 시도합니다.",
                itemInfo.Name.ToLogString(), equipSlotType);

            UIEquipSlotTile slot = GetSlotTile(equipSlotType);

            if (TrySwap(equipSlotType))
            {
                if (slot == null)
                {
                    Log.Warning(LogTags.Item, "착용하려는 장비 슬롯({0})을 찾을 수 없습니다.", equipSlotType);
                    return;
                }

                // When the dragged item belongs to the equipment tab, the displaced item goes to
                // Popup.LastIndex. Otherwise it goes to the first droppable equipment index, and
                // when that index is -1 neither the move nor the drop happens, so the drag stays
                // on.
                if (itemInfo.ToggleSlotType == ToggleSlotTypes.Equipment)
                {
                    MoveToBagSlot((SID)slot.ItemSID, Popup.LastIndex);
                    SlotDrop(itemInfo, equipSlotType);
                }
                else
                {
                    int dropIndex = UIInventoryHandler.GetDroppableInvenSlotIndex(ToggleSlotTypes.Equipment);
                    if (dropIndex != -1)
                    {
                        MoveToBagSlot((SID)slot.ItemSID, dropIndex);
                        SlotDrop(itemInfo, equipSlotType);
                    }
                }

            }
            else
            {
                slot.HideWearableFrame();
                SlotDrop(itemInfo, equipSlotType);
            }
        }

        /// <summary>
        /// Returns true only when a tile for this slot type exists and is already filled; it
        /// changes nothing.
        /// </summary>
        public bool TrySwap(EquipmentSlotTypes equipSlotType)
        {
            UIEquipSlotTile slot = GetSlotTile(equipSlotType);

            if (slot != null)
            {
                if (slot.IsAssigned == true)
                {
                    return true;
                }
            }

            return false;
        }

        public void Unequip(VItem itemInfo)
        {
            VProfile gameProfileInfo = GameApp.GetSelectedProfile();
            if (gameProfileInfo != null)
            {
                gameProfileInfo.Inventory.Unequip((SID)itemInfo.SID);
            }
        }

        /// <summary>
        /// The drag is ended even when no tile matches the slot type.
        /// </summary>
        public void SlotDrop(VItem itemInfo, EquipmentSlotTypes slotType)
        {
            UIEquipSlotTile slot = GetSlotTile(slotType);

            if (slot != null)
            {
                slot.Assign(itemInfo);
            }

            Popup.DragOff();
        }

        private void RefreshBeginController(VItem itemInfo)
        {
            itemInfo.ResetAssingedSlot();
            itemInfo.ResetEquipedSlot();

            Popup.DragOn();
        }

        /// <summary>
        /// Finds the filled tile holding this SID, removes the item from the profile and the tile,
        /// gives it the requested bag index and hands it to the popup's item controller. For
        /// example, MoveToBagSlot(sid, 3) leaves the item at bag index 3 and the tile empty. It
        /// returns without change if no filled tile holds the SID.
        /// </summary>
        public void MoveToBagSlot(SID itemSID, int changeSlotNumber)
        {
            UIEquipSlotTile tile = GetEquipedSlot(itemSID);

            if (tile == null)
            {
                return;
            }

            VItem itemInfo = tile.AssignedItemInfo;
            if (itemInfo == null)
            {
                return;
            }

            Unequip(itemInfo);
            tile.Unassign();
            itemInfo.SetSlotIndex(changeSlotNumber);
            Popup.ItemController.SetItemInBag(itemInfo);
            Popup.SelectOut(itemInfo);
        }

        /// <summary>
        /// Unassigns every tile like UnassignAllItemsOfSlot but without logging; profile equipment
        /// is not touched.
        /// </summary>
        public void ClearSlot()
        {
            for (int i = 0; i < EquipSlotTiles.Length; i++)
            {
                EquipSlotTiles[i].Unassign();
            }
        }
    }
}
