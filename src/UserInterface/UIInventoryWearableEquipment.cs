/*
 * Shows and clears the wearable highlight frames on the inventory's equipment and relic slot
 * tiles. Equipment frames are shown for one or two given slot types. When hidden, the frames stay
 * on the tiles the dragged item can occupy. Relic frames are shown either on every relic tile or
 * on the unique controller, and all of them are hidden together. The component listens for the
 * global cursor refresh event while registered, and a switch back to the normal cursor hides the
 * relic frames.
 */
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 인벤토리 신규 장신구 파츠 표시.
    /// </summary>
    public class UIInventoryWearableEquipment : XBehaviour
    {
        public UIInventoryPopup Inventory;

        public override void AutoGetComponents()
        {
            Inventory = GetComponentInParent<UIInventoryPopup>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<CursorStates>.Register(
                   GlobalEventType.GAME_CURSOR_REFRESH, new GlobalCallback<CursorStates>(Clear));
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<CursorStates>.Unregister(
                    GlobalEventType.GAME_CURSOR_REFRESH, new GlobalCallback<CursorStates>(Clear));
        }

        public void Clear(CursorStates cursorState)
        {
            // Only the Normal cursor state clears, and only the relic frames; equipment frames
            // stay as they are.
            if (cursorState == CursorStates.Normal)
            {
                HideWearableEquipRelicSlotFrame();
            }
        }

        // 초기화
        public void Clear()
        {
            HideWearableEquipmentSlotFrame();
            HideWearableEquipRelicSlotFrame();
        }

        // 장착 가능한 장비 슬롯을 찾아서 표시
        public void ShowWearableEquipmentSlotFrame(EquipmentSlotTypes[] slots)
        {
            // Only arrays of one or two slots are handled, and other lengths show nothing; with
            // two slots, neither frame shows unless both tiles exist.
            if (slots.Length == 1)
            {
                var firstTile = Inventory.Equip.UIEquipTileGroup.GetSlotTile(slots[0]);
                if (firstTile != null)
                {
                    firstTile.ShowWearableFrame();
                }
            }
            else if (slots.Length == 2)
            {
                var firstTile = Inventory.Equip.UIEquipTileGroup.GetSlotTile(slots[0]);
                var secondTile = Inventory.Equip.UIEquipTileGroup.GetSlotTile(slots[1]);
                if (firstTile != null &&
                    secondTile != null)
                {
                    firstTile.ShowWearableFrame();
                    secondTile.ShowWearableFrame();
                }
            }
        }

        public void HideWearableEquipmentSlotFrame()
        {
            for (int i = 0; i < Inventory.Equip.UIEquipTileGroup.EquipSlotTiles.Length; i++)
            {
                // Tiles whose slot type the dragged item can occupy keep their frame; with no drag
                // target, every tile is hidden.
                if (TryEquipmentSlot(Inventory.Equip.UIEquipTileGroup.EquipSlotTiles[i].EquipmentSlotType))
                {
                    continue;
                }
                Inventory.Equip.UIEquipTileGroup.EquipSlotTiles[i].HideWearableFrame();
            }
        }

        private bool TryEquipmentSlot(EquipmentSlotTypes slotType)
        {
            if (Inventory.DragTargetItem == null) { return false; }
            if (Inventory.DragTargetItem.ItemInfo == null) { return false; }

            ItemData data = JsonDataManager.FindItemDataClone(
                Inventory.DragTargetItem.ItemInfo.Name);

            if (DataValidator.IsValid(data))
            {
                // Matches the tile's slot type against every slot type listed in the dragged
                // item's data.
                for (int i = 0; i < data.EquipmentSlotTypes.Length; i++)
                {
                    if (data.EquipmentSlotTypes[i] == slotType)
                    {
                        // 현재 드래그 대상이다.
                        return true;
                    }
                }
            }

            return false;
        }

        // 장착 가능한 신규 장신구 슬롯을 표시
        public void ShowNormalEquipRelicSlotFrame(WearableSlotTypes type)
        {
            if (Inventory.Equip.RelicTileGroup != null)
            {
                // The frame is shown on every relic slot tile.
                UIRelicSlotTile[] slotTiles = Inventory.Equip.RelicTileGroup.RelicSlotTiles;
                if (DataValidator.IsValid(slotTiles))
                {
                    for (int i = 0; i < slotTiles.Length; i++)
                    {
                        slotTiles[i].ShowWearableFrame();
                    }
                }
            }
        }

        // 유니크 장신구 슬롯을 찾아서 표시
        public void ShowUniqueEquipRelicUnlockSlotFrame()
        {
            if (Inventory.Equip.RelicTileGroup != null)
            {
                // Only the unique controller's frame is shown; the normal relic tiles are left
                // unchanged.
                Inventory.Equip.RelicTileGroup.UniqueController.ShowWearableFrame();
            }
        }

        // 장착 가능한 장신구 슬롯 표시 제거
        public void HideWearableEquipRelicSlotFrame()
        {
            // Without a relic tile group nothing is hidden, including the unique controller.
            if (Inventory.Equip.RelicTileGroup != null)
            {
                for (int i = 0; i < Inventory.Equip.RelicTileGroup.RelicSlotTiles.Length; i++)
                {
                    var item = Inventory.Equip.RelicTileGroup.RelicSlotTiles[i];
                    item.HideWearableFrame();
                }
                Inventory.Equip.RelicTileGroup.UniqueController.HideWearableFrame();
            }
        }
    }
}
