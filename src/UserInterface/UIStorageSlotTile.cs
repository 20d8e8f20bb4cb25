/*
 * A storage slot tile that moves items between storage and the inventory popup's drag state.
 * Outside joystick control, a left click on an empty slot drops the dragged item into it. A left
 * click on a filled slot either starts a drag or trades with the item already being dragged. A
 * right click sends the slot's item to the inventory, and the details popup for this tile gets
 * storage shortcuts.
 */
namespace ObmeRix.UserInterface
{
    public class UIStorageSlotTile : UIItemSlotTile
    {

        public override void MouseEnterEvent()
        {
            base.MouseEnterEvent();

            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, transform, null);
        }

        public override void MouseExitEvent()
        {
            base.MouseExitEvent();

            DespawnSelectSlotFrame();
        }

        public override void OnPointerUpClickLeft()
        {
            base.OnPointerUpClickLeft();

            // Joystick input skips drag and drop in this handler; only non-joystick controller
            // types reach it.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType != Rewired.ControllerType.Joystick)
            {
                if (AssignedItemInfo == null)
                {
                    Drop();
                }
                else
                {
                    BeginDrag();
                }
            }
        }

        public override void RightEvent()
        {
            base.RightEvent();

            if (AssignedItemInfo != null)
            {
                ProfileInfo.Storage.MoveToInventory(AssignedItemInfo);
            }
        }

        /// <summary>
        /// Drop places the dragged item at this slot's Index and ends the drag; it does nothing
        /// when no drag or no dragged item exists.
        /// </summary>
        private void Drop()
        {
            var inventory = BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.InventoryPopup;
            if (inventory != null)
            {
                if (inventory.IsDrag && inventory.DragTargetItem != null)
                {
                    ProfileInfo.Storage.Add(inventory.DragTargetItem.ItemInfo, Index);
                    inventory.DragOff();
                }
            }
        }

        private void BeginDrag()
        {
            var inventory = BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.InventoryPopup;
            if (inventory != null)
            {
                // Starting a drag hands this slot's item to the inventory's drag target, then
                // clears the tile.
                if (!inventory.IsDrag)
                {
                    inventory.SpawnDragTargetItem(AssignedItemInfo);
                    inventory.DragOn();

                    Unassign();
                }
                else if (inventory.DragTargetItem != null)
                {
                    var toggleType = inventory.DragTargetItem.ItemInfo.ToggleSlotType;
                    // If the dragged item came from any of the three storage pages, only the two
                    // slot indexes are swapped. Otherwise the dragged item enters storage at this
                    // index, and this slot's item moves to the inventory.
                    if (toggleType == ToggleSlotTypes.Storage1 || toggleType == ToggleSlotTypes.Storage2 || toggleType == ToggleSlotTypes.Storage3)
                    {
                        AssignedItemInfo.SlotIndex = inventory.DragTargetItem.ItemInfo.SlotIndex;
                        inventory.DragTargetItem.ItemInfo.SlotIndex = Index;
                    }
                    else
                    {
                        ProfileInfo.Storage.Add(inventory.DragTargetItem.ItemInfo, Index);
                        ProfileInfo.Storage.MoveToInventory(AssignedItemInfo);
                    }

                    inventory.DragOff();

                    // The tile group listens for this event and redraws the current page after the
                    // swap or exchange.
                    BeldeRen.GlobalEvent.Send(GlobalEventType.ITEM_STORAGE_REFRESH);
                }
            }
        }

        // 슬롯 팝업을 띄움
        protected override void SpawnItemDetails()
        {
            base.SpawnItemDetails();
            // Storage shortcuts are applied only when a details popup exists after the base call.
            if (_details != null)
            {
                // 이벤트 Refresh
                _details.RefreshShortcut(ItemDetailsShortcutTypes.Storage);
            }
        }
    }
}
