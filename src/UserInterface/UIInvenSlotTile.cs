/*
 * Inventory slot tile that adds selection and last-slot tracking to the base item slot's hover and
 * right-click handling. Hovering marks the assigned item as selected in the owning inventory, and
 * leaving unmarks it. A right-click stores where the item sits.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIInvenSlotTile : UIItemSlotTile
    {
        public override void MouseEnterEvent()
        {
            base.MouseEnterEvent();

            if (AssignedItemInfo != null)
            {
                Inventory.SelectIn(AssignedItemInfo);
            }
        }

        public override void MouseExitEvent()
        {
            base.MouseExitEvent();

            // Wearable equipment highlights are cleared only with a normal cursor, so they stay
            // while another cursor mode is active.
            if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
            {
                Inventory.Equip.WearableEquipment.Clear();
            }

            if (AssignedItemInfo != null)
            {
                Inventory.SelectOut(AssignedItemInfo);
            }
        }

        public override void RightEvent()
        {
            base.RightEvent();

            if (CheckAssignItem() == true
                && Inventory.IsDrag == false
                && Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
            {
                // Stored only when no drag is running and the cursor is normal. The equipment slot
                // type is updated only for equipment slots; for other slots the earlier value
                // stays.
                Inventory.LastAssingedSlot = AssignedItemInfo.AssingedSlot;
                if (AssignedItemInfo.AssingedSlot == ItemAssingedSlots.EquipmentSlot)
                {
                    Inventory.LastAssingedEquipmentSlotType = AssignedItemInfo.EquipedSlotType;
                }
                Inventory.LastIndex = AssignedItemInfo.SlotIndex;
            }
        }
    }
}
