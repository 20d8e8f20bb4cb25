/*
 * Drives one equipment slot in the inventory popup. While empty it shows a slot-type icon. A click
 * during a drag drops the dragged item here, and a click otherwise picks up the equipped item. A
 * right-click runs the engraving action, the rune-book action or a move to the bag. Drops and
 * pick-ups go through the parent UIInvenEquipTileGroup, which calls back into Assign and Unassign.
 * Assign writes the equipment into the selected character's profile inventory and records the item
 * name. Unassign clears that name and shows the type icon again. Assign and drops return early
 * while no character is selected.
 */
using System.Linq;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIEquipSlotTile : UIInvenSlotTile
    {
        /// <summary>
        /// Tag that Assign writes onto the item once it is equipped here.
        /// </summary>
        public ItemAssingedSlots AssingedSlot = ItemAssingedSlots.EquipmentSlot;

        /// <summary>
        /// Name of the item this tile equipped through the profile; ItemNames.None means Unassign
        /// has nothing to log.
        /// </summary>
        public ItemNames ItemName;
        public EquipmentSlotTypes EquipmentSlotType;

        /// <summary>
        /// Editor text that OnValidate parses into EquipmentSlotType; the rest of the code compares
        /// against EquipmentSlotType, not this string.
        /// </summary>
        public string SlotTypeString;
        public UIInvenEquipTileGroup Controller;

        public Image TypeIcon;
        public Image WearableSlotFrame;

        /// <summary>
        /// An empty tile reports 0, so the group's SID loops treat an empty tile as holding SID 0.
        /// </summary>
        public int ItemSID => (AssignedItemInfo == null) ? 0 : AssignedItemInfo.SID;
        /// <summary>
        /// Read from GameApp on every access, so it follows the current character selection.
        /// </summary>
        public VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

        public override void AutoGetComponents()
        {
            // The group must be this tile's direct parent; clicks and drops use Controller without
            // a null check.
            Controller = transform.parent.GetComponent<UIInvenEquipTileGroup>();
            TypeIcon = this.FindComponent<Image>("Type Icon");
            WearableSlotFrame = this.FindComponent<Image>("Wearable Slot Frame");
        }

        public override void AutoNaming()
        {
        }

        private void OnValidate()
        {
            // Unity calls this in the editor when serialized values change, keeping
            // EquipmentSlotType in step with SlotTypeString.
            TSEnumEx.ConvertTo(ref EquipmentSlotType, SlotTypeString);
        }

        protected override void Awake()
        {
            base.Awake();

            // The icon sprite is chosen from EquipmentSlotType, so the slot type must already be
            // serialized when Awake runs.
            SetTypeIcon();
        }

        public override void MouseEnterEvent()
        {
            base.MouseEnterEvent();

            // While the wearable frame is visible, hovering does not spawn the normal select
            // frame.
            if (!WearableSlotFrame.gameObject.activeInHierarchy)
            {
                SpawnSelectSlotFrame(UISelectFrameTypes.Normal, this.transform);
            }

            CursorStates cursorState = Singleton<CursorManager>.Instance.CursorState;
        }

        public override void MouseClickEvent()
        {
            // Clicking during a drag tries to drop the dragged item here; otherwise clicking a
            // filled tile starts dragging its item.
            if (Inventory.IsDrag)
            {
                EndDropItem(Inventory.DragTargetItem.ItemInfo);
            }
            else
            {
                if (CheckAssignItem())
                {
                    // Switch the bag to the item's tab first, then let the group start the drag
                    // (which unequips the item in the profile and turns drag mode on), and only
                    // then clear this tile.
                    Inventory.Bag.ChangeTab(AssignedItemInfo.ToggleSlotType);
                    Controller.BeginDragItem(AssignedItemInfo);
                    Unassign();
                }
            }
        }

        public override void RightEvent()
        {
            base.RightEvent();

            if (CheckAssignItem() == false)
            {
                return;
            }

            // Right-click actions run only with the normal cursor; an open engraving popup takes
            // priority, then a rune-book popup, then moving the item to the bag.
            if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
            {
                // 각인서 팝업 창이 켜져있나?
                if (TryEngravingPopupAssigned())
                {
                    _slotGlobalEventHandler.Engraving(AssignedItemInfo);
                }
                // 룬의 서 팝업 창이 켜져있나?
                else if (TryBookOfRunesPopupAssigned())
                {
                    _slotGlobalEventHandler.AssignedBookOfRunes(AssignedItemInfo);
                }
                else
                {
                    // 아이템을 가방에 넣을 수 있나?
                    if (UIInventoryHandler.TryTakeItem(AssignedItemInfo.Name))
                    {
                        // The equipment tab is refreshed before asking for a droppable index, then
                        // the group moves this tile's item into that bag slot.
                        Inventory.Bag.TabGroup.Refresh(ToggleSlotTypes.Equipment);
                        int slotIndex = UIInventoryHandler.GetDroppableInvenSlotIndex(ToggleSlotTypes.Equipment);
                        Controller.MoveToBagSlot((SID)AssignedItemInfo.SID, slotIndex);

                        SpawnItemDetails();
                    }
                }
            }
        }

        /// <summary>
        /// Equips only when the profile's chosen slot for this item and character equals this
        /// tile's slot type; a drop onto a slot of another type returns without ending the drag.
        /// </summary>
        private void EndDropItem(VItem itemInfo)
        {
            if (itemInfo != null)
            {
                if (CharacterInfo != null)
                {
                    // 슬롯에 아이템을 장착할 수 있나?
                    if (ProfileInfo.Inventory.GetEquipableSlot(itemInfo.Name, CharacterInfo.Name) != EquipmentSlotType)
                    {
                        return;
                    }

                    Controller.Equip(itemInfo, this.EquipmentSlotType);
                }
            }
        }

        /// <summary> 아이템을 슬롯에 할당합니다. </summary>
        public override void Assign(VItem itemInfo)
        {
            // Base assignment runs before every check below, so it happens even with no character
            // selected or an already filled profile slot.
            base.Assign(itemInfo);
            if (CharacterInfo == null)
            {
                return;
            }

            // If the profile already has equipment in this slot type, only the icon is hidden; the
            // profile, ItemName and the item's slot tag stay unchanged.
            if (ProfileInfo.Inventory.CheckEquiped(EquipmentSlotType))
            {
                HideTypeIcon();
                return;
            }

            if (ProfileInfo.Inventory.CheckEquipable(itemInfo.Name, CharacterInfo.Name, EquipmentSlotType))
            {
                Log.Info(LogTags.UI_Inventory, " 아이템({0})을 착용 장비 슬롯({1})에 할당합니다.",
                    EnumStringEx.ToLogString(itemInfo.Name), EnumStringEx.ToLogString(EquipmentSlotType));

                // The profile is updated first, then the item is tagged and added to the inventory
                // list; the Contains check keeps repeated Assign calls from adding it twice.
                ProfileInfo.Inventory.Equip(CharacterInfo.Name, EquipmentSlotType, itemInfo);

                ItemName = itemInfo.Name;
                itemInfo.SetAssingedSlot(this.AssingedSlot);
                if (Inventory.InventoryItems.Contains(itemInfo) == false)
                {
                    Inventory.InventoryItems.Add(itemInfo);
                }

                HideTypeIcon();
            }
        }

        public override void Unassign()
        {
            base.Unassign();

            if (ItemName != ItemNames.None)
            {
                Log.Info(LogTags.UI_Inventory, " 아이템({0})을 착용 장비 슬롯({1})에서 할당 해제합니다.",
                    EnumStringEx.ToLogString(ItemName), EnumStringEx.ToLogString(EquipmentSlotType));

                ItemName = ItemNames.None;
            }

            // The type icon is shown again whether or not an item had been assigned.
            ShowTypeIcon();
        }

        public void ShowWearableFrame()
        {
            WearableSlotFrame.gameObject.SetActive(true);
        }

        public void HideWearableFrame()
        {
            WearableSlotFrame.gameObject.SetActive(false);
        }

        private void SetTypeIcon()
        {
            string spriteName = TSSpriteEx.GetTypeSpirteName(this.EquipmentSlotType);
            TSImageEx.SetSprite(TypeIcon, spriteName);
        }

        private void ShowTypeIcon()
        {
            TypeIcon.gameObject.SetActive(true);
        }

        private void HideTypeIcon()
        {
            TypeIcon.gameObject.SetActive(false);
        }
    }
}
