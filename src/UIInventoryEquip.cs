/*
 * Holds the inventory's equipment tile group, relic slot tile group and wearable-equipment panel,
 * filled by AutoGetComponents from this object or its children; any that are not found stay null.
 */
using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class UIInventoryEquip : XBehaviour
    {
        public UIInvenEquipTileGroup UIEquipTileGroup;
        public UIRelicSlotTileGroupController RelicTileGroup;
        public UIInventoryWearableEquipment WearableEquipment; 

        public override void AutoGetComponents()
        {
            UIEquipTileGroup = GetComponentInChildren<UIInvenEquipTileGroup>();
            RelicTileGroup = GetComponentInChildren<UIRelicSlotTileGroupController>();
            WearableEquipment = GetComponentInChildren<UIInventoryWearableEquipment>();
        }
    }

}
