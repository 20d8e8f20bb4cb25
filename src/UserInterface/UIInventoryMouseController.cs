/*
 * Handles the release of the left mouse button or the UI submit button over the inventory. On
 * release it raycasts the UI under the cursor and decides whether the dragged item is sold to a
 * shop, dropped on a relic tile, or thrown to the ground when nothing was hit. The inventory popup
 * owns the drag state (IsDrag, DragTargetItem, IsExitInventory, last slot), which this class reads
 * and ends through DragOff. The click helpers start a drag and vacate the source tile, and
 * CancelDrag returns the item to where it came from.
 */
using Rewired;
using System.Collections.Generic;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIInventoryMouseController : BeldeRen.XBehaviour
    {
        public UIInventoryPopup Inventory;
        public Vector3 Offset;

        /// <summary>
        /// The canvas and raycaster are set in OnStart; without a parent canvas the raycaster stays
        /// null, the ?. below skips the raycast, and results stay empty.
        /// </summary>
        private Canvas _canvas;
        private GraphicRaycaster _graphicRaycaster;
        private PointerEventData _pointerEventData;

        public override void AutoGetComponents()
        {
            Inventory = BeldeRen.TSComponentEx.FindFirstParentComponent<UIInventoryPopup>(this);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _canvas = BeldeRen.TSComponentEx.FindFirstParentComponent<Canvas>(this);
            if (_canvas != null)
            {
                _graphicRaycaster = _canvas.GetComponent<GraphicRaycaster>();
            }
            else
            {
                BeldeRen.Log.Error("인벤토리 마우스 컨트롤러의 컨버스를 찾을 수 없습니다. " +
                                BeldeRen.TSComponentEx.GetHierarchyPath(this));
            }
            // A single PointerEventData is created with no EventSystem and reused for every
            // raycast; only its position is updated.
            _pointerEventData = new PointerEventData(null);
        }

        public void LogicUpdate()
        {
            // Either input on button-up triggers the same drop handling.
            if (Input.GetMouseButtonUp(0) || 
                Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonUp))
            {
                DropItemEvent();
            }
        }

        private void DropItemEvent()
        {
            RefreshCursorPosition();
           List<RaycastResult> results = new List<RaycastResult>();
            _graphicRaycaster?.Raycast(_pointerEventData, results);

            // With hits, the sale check runs on each hit while dragging, and the relic check runs
            // only in the UnlockRelic cursor state, stopping at the first relic tile hit.
            if (results.Count > 0)
            {
                if (Inventory.IsDrag)
                {
                    for (int i = 0; i < results.Count; i++)
                    {
                        PopupEvent(results[i]);
                    }
                }

                if (Singleton<CursorManager>.Instance.CursorState == CursorStates.UnlockRelic)
                {
                    for (int i = 0; i < results.Count; i++)
                    {
                        if (TryRelicEvent(results[i]))
                        {
                            return;
                        }
                    }
                }
            }

            // No UI hit while an item is dragged means the release landed outside every panel,
            // which throws the item.
            if (results.Count == 0 &&
                Inventory.DragTargetItem != null )
            {
                // This is cleared before ThrowGroundItem, which returns right after DragOff when the
                // flag is true, so this path goes on to call
                // UIInventoryHandler.ThrowGroundItem.
                Inventory.IsExitInventory = false;
                ThrowGroundItem(Inventory.DragTargetItem.ItemInfo);
            }
        }

        // 커서 위치 업데이트
        private void RefreshCursorPosition()
        {
            // Under a joystick the last position is kept; other controllers copy the mouse
            // position.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType != ControllerType.Joystick &&
               _pointerEventData != null)
            {
                _pointerEventData.position = Input.mousePosition;
            }
        }
 
        private void PopupEvent(RaycastResult raycastValue)
        {
            // Only the grandparent of the hit object is checked, so a hit nested at another depth
            // inside a shop does not count.
            Transform parentObj = raycastValue.gameObject.transform.parent.parent;
            if (parentObj != null)
            {
                var gambleComp = parentObj.GetComponent<UIGamblePopup>();
                var shopComp = parentObj.GetComponent<UIEquipmentShopPopup>();

                if (gambleComp != null || shopComp != null)
                {
                    // The exit flag is cleared before selling; SellItem ends the drag only for
                    // equipment.
                    Inventory.IsExitInventory = false;
                    SellItem(Inventory.DragTargetItem.ItemInfo);
                    return;
                }

                return;
            }
        }

        private bool TryRelicEvent(RaycastResult raycastValue)
        {
            // A hit counts as a relic target when its parent or grandparent carries a relic slot
            // tile or unique lock tile; true makes DropItemEvent stop scanning hits.
            Transform parentObj = raycastValue.gameObject.transform.parent;
            if (parentObj != null)
            {
                var unqiuePopupComp = parentObj.GetComponent<UIRelicUniqueLockTile>();
                var relicComp = parentObj.GetComponent<UIRelicSlotTile>();

                if (unqiuePopupComp != null || relicComp != null)
                {
                    return true;
                }
            }
            Transform greatParentObj = raycastValue.gameObject.transform.parent.parent;
            if (greatParentObj != null)
            {
                var unqiuePopupComp = greatParentObj.GetComponent<UIRelicUniqueLockTile>();
                var relicComp = greatParentObj.GetComponent<UIRelicSlotTile>();

                if (unqiuePopupComp != null || relicComp != null)
                {
                    return true;
                }
            }

            return false;
        }

        // 클릭시 인벤토리 가방 슬롯정보 제거
        public void DragClickBagSlotItem(VItem itemInfo)
        {
            // The drag target must be spawned first, because the slot index is read back from it.
            Inventory.SpawnDragTargetItem(itemInfo);

            int index = Inventory.DragTargetItem.ItemInfo.SlotIndex;
            var slot = Inventory.Bag.BagTileGroup.BagSlotTiles[index];

            // The tile is cleared only when it still holds this item, so a tile showing another
            // item is left alone.
            if (slot.AssignedItemInfo == itemInfo)
            {
                slot.Unassign();
            }
        }

        // 클릭시 인벤토리 장신구 슬롯정보 제거
        public void DragClickRelicSlotItem(VItem item)
        {
            // Same order as the bag version, indexing the relic tiles instead.
            Inventory.SpawnDragTargetItem(item);

            int index = Inventory.DragTargetItem.ItemInfo.SlotIndex;
            var slot = Inventory.Equip.RelicTileGroup.RelicSlotTiles[index];

            if (slot.AssignedItemInfo == item)
            {
                slot.Unassign();
            }
        }

        // 아이템 버리기 (스테이지 진행중에만 사용가능)
        public void ThrowGroundItem(VItem itemInfo)
        {
            if (itemInfo == null) { return; }

            ItemData currentItemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            // Items without valid data or of a type ItemTypeChecker marks non-droppable are kept,
            // and the drag is not ended here.
            if (!DataValidator.IsValid(currentItemData) ||
                !ItemTypeChecker.IsDroppable(currentItemData.Type))
            {
                return;
            }

            // An active drag is required, and DragOff ends it before the exit flag is checked.
            if (!Inventory.IsDrag) { return; }

            Inventory.DragOff();

            if (Inventory.IsExitInventory) { return; }
            Inventory.IsExitInventory = false;

            // The drop to the ground happens only with a selected character; otherwise the drag
            // has ended and the item stays in the inventory.
            if (GameApp.GetSelectedCharacter() != null)
            {
                UIInventoryHandler.ThrowGroundItem(itemInfo);
            }
        }

        // 상점 판매
        public void SellItem(VItem itemInfo)
        {
            // Items not in the popup's list are ignored, and only Equipment-type items are sold;
            // for other types the drag keeps running.
            if (!Inventory.InventoryItems.Contains(itemInfo))
            {
                return;
            }
            bool isEquipment = JsonDataManager.FindItemDataClone(itemInfo.Name).Type == ItemTypes.Equipment;

            if (isEquipment)
            {
                // Save data and currency change first, then the popup's own entry is removed by
                // SID, then the drag ends.
                UIInventoryHandler.SellItem(itemInfo);
                Inventory.RemoveItem(itemInfo.SID);
                Inventory.DragOff();
            }
        }

        // 인벤토리 마우스 이벤트 초기화
        public void ResetMouseEvent()
        {
            Inventory.DragOff();
        }

        // 드래그중인 아이템을 원래 위치로
        public void CancelDrag()
        {
            if (Inventory.DragTargetItem != null)
            {
                // 인벤토리 가방에서 클릭한 경우
                switch (Inventory.LastAssingedSlot)
                {
                    case ItemAssingedSlots.BagSlot:
                        // Bag: the dragged item is dropped back into the tile at LastIndex.
                        var bagSlotTile = Inventory.Bag.BagTileGroup.GetSlot(Inventory.LastIndex);
                        if (bagSlotTile != null)
                        {
                            Inventory.ItemController.DropInBagItem(bagSlotTile);
                        }
                        break;
                    // 인벤토리 장비파츠에서 클릭한 경우
                    case ItemAssingedSlots.EquipmentSlot:
                        // Equipment: a click is replayed on the slot tile the drag came from.
                        var equipmentSlotTile = Inventory.Equip.UIEquipTileGroup.GetSlotTile(Inventory.LastAssingedEquipmentSlotType);
                        if (equipmentSlotTile != null)
                        {
                            equipmentSlotTile.MouseClickEvent();
                        }            
                        break;
                    case ItemAssingedSlots.StorageSlot:
                        // Storage: nothing is dropped; the current tab of the storage grid is
                        // redrawn, and only while storage is the left popup.
                        if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.Storage)
                        {
                            UIStoragePopup storage = XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup as UIStoragePopup;
                            if (storage != null)
                            {
                                storage.TileGroup.Refresh(storage.TabGroupController.CurrentTabType);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            // The drag ends in every case, even with no drag target.
            Inventory.DragOff();
        }
    }
}
