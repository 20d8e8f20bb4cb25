/*
 * Owns the grid of bag tiles inside the inventory popup and the operations that span several
 * tiles. It fills in each tile's selection index and its directional neighbours, numbers the tiles
 * by array position in Setup, finds tiles by that number, and empties, shows or hides them. Tiles
 * call back into it to equip an item, to swap the held item with a tile's item, or to use a
 * consumable. It also listens for book of runes upgrades and redraws the affected tile's images.
 */
using DG.Tweening;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIInvenBagTileGroup : XBehaviour
    {
        /// <summary>
        /// Collected from children in hierarchy order; Setup numbers them from 0 upward in this
        /// order.
        /// </summary>
        public UIBagSlotTile[] BagSlotTiles;
        /// <summary>
        /// The tile under the pointer, set by a tile on enter and cleared to null on exit.
        /// </summary>
        public UIBagSlotTile SelectTile { get; set; }

        public TSUIPointerEvent RaycastLineImage;
        public Image SlotBaground;
        public CanvasGroup CanvasGroup;

        /// <summary>
        /// Shared by all tiles for consumable use on right click.
        /// </summary>
        public UIConsumableItemHandler ConsumableItemHandler = new UIConsumableItemHandler();

        /// <summary>
        /// Looked up from the popup manager on each access.
        /// </summary>
        public UIInventoryPopup Inventory => XStaticBehaiour<UIManager>.Instance.PopupManager.InventoryPopup;
        public VItem ConsumableItemInfo { get; set; }

        public override void AutoSetting()
        {
            // Order matters: SetSelectDirectionalIndex reads the SelectIndex values that
            // SetSelectIndex writes.
            SetSelectIndex();
            SetSelectDirectionalIndex();
        }

        /// <summary> 소지품의 가방 슬롯들의 선택 인덱스를 자동으로 설정한다. </summary>
        private void SetSelectIndex()
        {
            // Bag tiles get selection indices 24, 25, 26 and so on in array order; only the first
            // tile also gets a SelectOrderIndex.
            int index = 24;
            for (int i = 0; i < BagSlotTiles.Length; i++)
            {
                if (i == 0)
                {
                    BagSlotTiles[i].SelectOrderIndex = 4;   // 슬롯5
                }

                BagSlotTiles[i].SelectIndex = index;
                Log.Info("가방 슬롯({1})의 인덱스를 설정합니다. {0}", index, BagSlotTiles[i].GetHierarchyName());
                index++;
            }
        }

        /// <summary> 소지품의 가방 슬롯들의 십자 선택 인덱스를 자동으로 설정한다. </summary>
        private void SetSelectDirectionalIndex()
        {
            // Indices form rows of ten: 24 to 33, 34 to 43, and 44 to 53. A row starts at an index
            // ending in 4 and ends at one ending in 3, which is why left is cut at 4 and right at
            // 3. A value of 0 disables that direction.
            for (int index = 0; index < BagSlotTiles.Length; index++)
            {
                if ((BagSlotTiles[index].SelectIndex % 10) != 4)
                {
                    BagSlotTiles[index].SelectLeftIndex = BagSlotTiles[index].SelectIndex - 1;
                }
                else
                {
                    BagSlotTiles[index].SelectLeftIndex = 0;  // 좌측 선택 비활성화.
                }

                if ((BagSlotTiles[index].SelectIndex % 10) != 3)
                {
                    BagSlotTiles[index].SelectRightIndex = BagSlotTiles[index].SelectIndex + 1;
                }
                else
                {
                    BagSlotTiles[index].SelectRightIndex = 0;
                }

                // Tiles up to 43 have a row below them; from 44 on, moving down is disabled.
                if (BagSlotTiles[index].SelectIndex <= 43)
                {
                    BagSlotTiles[index].SelectDownIndex = BagSlotTiles[index].SelectIndex + 10;
                }
                else
                {
                    BagSlotTiles[index].SelectDownIndex = 0;
                }

                // The top row (24 to 33) points up into the equipment area by column: offsets 0 to
                // 2 go to 4, 3 to 5 go to 5, 6 to 8 go to 9, and 9 goes to 10. For example, index
                // 30 has offset 6 and leads up to 9, while index 40 simply goes up to 30.
                if (BagSlotTiles[index].SelectIndex <= 33)
                {
                    int mod = (BagSlotTiles[index].SelectIndex - 24) % 10;
                    if (mod < 3)
                    {
                        BagSlotTiles[index].SelectUpIndex = 4;  // 착용장비-손1
                    }
                    else if (mod < 6)
                    {
                        BagSlotTiles[index].SelectUpIndex = 5;  // 지원무기-손1
                    }
                    else if (mod < 9)
                    {
                        BagSlotTiles[index].SelectUpIndex = 9;  // 착용장비-손2
                    }
                    else
                    {
                        BagSlotTiles[index].SelectUpIndex = 10;  // 지원무기-손2
                    }
                }
                else
                {
                    BagSlotTiles[index].SelectUpIndex = BagSlotTiles[index].SelectIndex - 10;
                }
            }
        }

        public override void AutoGetComponents()
        {
            // Tiles must be children of this object; the raycast line image and the slot
            // background are found by child name.
            BagSlotTiles = GetComponentsInChildren<UIBagSlotTile>();
            RaycastLineImage = TSComponentEx.FindComponent<TSUIPointerEvent>(this, "RaycastLine Image");
            SlotBaground = TSComponentEx.FindComponent<Image>(this, "Slot Background");

            CanvasGroup = GetComponent<CanvasGroup>();
        }

        /// <summary> Event(GameEvent) 등록 </summary>
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // Registration here and removal in UnregisterGlobalEvent are paired for the same
            // handler.
            GlobalEvent<VItem>.Register(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UPGRADE, RefreshLegendaryIcon);
        }

        /// <summary> Event(GameEvent) 제거 </summary>
        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<VItem>.Unregister(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UPGRADE, RefreshLegendaryIcon);
        }

        /// <summary> 해당 아이템의 슬롯의 테두리 이미지를 갱신하도록 요청합니다. </summary>
        private void RefreshLegendaryIcon(VItem itemInfo)
        {
            if (itemInfo != null)
            {
                // The upgraded item's SlotIndex is matched against tile Index; an index with no
                // tile is ignored.
                UIBagSlotTile slotController = GetSlot(itemInfo.SlotIndex);
                if (slotController != null)
                {
                    slotController.RefreshImages();
                }
            }
        }

        public void Setup()
        {
            for (int i = 0; i < BagSlotTiles.Length; i++)
            {
                BagSlotTiles[i].Setup(i);
            }

            // Clear runs whenever the pointer leaves the raycast line image.
            RaycastLineImage.RegisterOnPointerExit(Clear);
        }

        public void Clear()
        {
            // 잡은 아이템이 없을 시에만.
            if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
            {
                for (int i = 0; i < BagSlotTiles.Length; i++)
                {
                    if (!BagSlotTiles[i].IsAssigned)
                    {
                        BagSlotTiles[i].Unassign();
                    }
                }
            }
        }

        /// <summary> 해당 슬롯을 찾아 반환한다. 못찾을경우에 null 반환. </summary>
        public UIBagSlotTile GetSlot(int index)
        {
            // Linear search by tile Index, not by array position; returns the first match, or null
            // when there is none.
            for (int i = 0; i < BagSlotTiles.Length; i++)
            {
                if (BagSlotTiles[i].Index == index)
                {
                    return BagSlotTiles[i];
                }
            }

            return null;
        }

        /// <summary> 해당 슬롯의 아이템에 귀속된 정보로 장비 슬롯 범위내에서 장비슬롯을 찾아 이동시킨다. </summary>
        public void MoveToEquipment(VItem itemInfo)
        {
            // Read before equipping, so the tile that is cleared is the one the item occupied in
            // the bag.
            int itemIndex = itemInfo.SlotIndex;

            EquipmentSlotTypes slotType = EquipmentSlotTypes.None;
            // Stops and leaves the item untouched if no equipment slot accepts it; otherwise
            // slotType names the chosen slot.
            if (!Inventory.Equip.UIEquipTileGroup.TryEquipable(itemInfo, out slotType))
            {
                return;
            }

            UnassignItemOfSlot(itemIndex);

            Inventory.Equip.UIEquipTileGroup.Equip(itemInfo, slotType);

            // 양손 아이템 인벤토리 이동 처리.
            if (JsonDataManager.FindItemDataClone(itemInfo.Name).IsBothHands)
            {
                // 지원무기 슬롯에있는 아이템을 가방으로
                UIEquipSlotTile slotController = Inventory.Equip.UIEquipTileGroup.GetEquipmentSlot(EquipmentSlotTypes.OffHand);

                // After a two-handed item is equipped, whatever is in the off-hand slot moves to a
                // bag slot chosen for the equipment tab, and the off-hand tile is emptied.
                int dropInvenSlotNumber = UIInventoryHandler.GetDroppableInvenSlotIndex(ToggleSlotTypes.Equipment);
                Inventory.Equip.UIEquipTileGroup.MoveToBagSlot(slotController.ItemSID, dropInvenSlotNumber);

                slotController.Unassign();
            }
        }

        public void SwapBagSlot(VItem targetItemInfo)
        {
            // The held item is dropped first. Then the item from the clicked tile is given
            // Inventory.LastIndex and assigned to the tile with that index, if such a tile exists.
            GlobalEvent<SlotTypes>.Send(GlobalEventType.ITEM_DROP, SlotTypes.Bag);

            UIBagSlotTile slotController = GetSlot(Inventory.LastIndex);
            if (slotController != null)
            {
                targetItemInfo.SetSlotIndex(Inventory.LastIndex);
                slotController.Assign(targetItemInfo);
            }
        }

        /// <summary> 해당 슬롯 인덱스의 아이템을 제거합니다. </summary>
        public void UnassignItemOfSlot(int slotNumber)
        {
            // Indexes the array directly; out-of-range numbers, including negatives, are ignored.
            if (slotNumber >= 0 && BagSlotTiles.Length > slotNumber)
            {
                Log.Info(LogTags.UI_Inventory, "소지품의 해당 가방 슬롯({0})을 비웁니다.", slotNumber);
                BagSlotTiles[slotNumber].Unassign();
            }
        }

        /// <summary> 전체 슬롯에 등록된 아이템을 제거합니다. </summary>
        public void UnassignAllItemsOfSlot()
        {
            Log.Info(LogTags.UI_Inventory, "소지품의 모든 가방 슬롯을 비웁니다.");

            for (int i = 0; i < BagSlotTiles.Length; i++)
            {
                BagSlotTiles[i].Unassign();
            }
        }

        public void HideSlotTile()
        {
            // The background is optional, but the tiles and the canvas alpha are changed
            // regardless.
            if (SlotBaground != null)
            {
                SlotBaground.SetActive(false);
            }

            for (int i = 0; i < BagSlotTiles.Length; i++)
            {
                BagSlotTiles[i].SetActive(false);
            }

            // Setting alpha to 0 hides the group's visuals on top of deactivating each tile;
            // ShowSlotTile reverses every step.
            CanvasGroup.alpha = 0f;
        }

        public void ShowSlotTile()
        {
            if (SlotBaground != null)
            {
                SlotBaground.SetActive(true);
            }

            for (int i = 0; i < BagSlotTiles.Length; i++)
            {
                BagSlotTiles[i].SetActive(true);
            }

            CanvasGroup.alpha = 1f;
        }
    }
}
