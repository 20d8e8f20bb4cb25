/*
 * The unique relic slot, which extends the relic tile with drag handling. It accepts a dragged
 * item whose item data type is Relic. When clicked while holding a VRelic, it unequips the relic
 * from the character and starts dragging it. RelicInfo holds the relic given to Assign(VRelic) and
 * decides whether a click counts as a pick-up.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Setting;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIRelicUniqueTile : UIRelicSlotTile
    {
        public VRelic RelicInfo
        {
            get;
            private set;
        }
        public override void AutoGetComponents()
        {
            // The controller sits three levels up for this tile, one level more than for normal
            // relic tiles.
            this.RelicTileGroupController = transform.parent.parent.parent.GetComponent<UIRelicSlotTileGroupController>();
        }

        public override void MouseEnterEvent()
        {
            base.MouseEnterEvent();
            this.SpawnSelectSlotFrame(UISelectFrameTypes.Normal, this.transform);
        }

        public override void MouseClickEvent()
        {
            // The equipment tab is refreshed on every click, before the drag or pick-up branch.
            Inventory.Bag.TabGroup.Refresh(ToggleSlotTypes.Equipment);

            // 드래그 중일 경우
            if (Inventory.IsDrag)
            {
                if (TryInRelic() == true)
                {
                    // The drop goes through the VItem Assign inherited from UIRelicSlotTile, and
                    // the drag ends only when the item passed TryInRelic.
                    Assign(Inventory.DragTargetItem.ItemInfo);
                    Inventory.DragOff();
                }
            }
            // 드래그 중이 아닐 경우
            else
            {
                if (CheckAssignRelic())
                {
                    // Steps in order: remove the relic from character data, spawn the drag visual
                    // from the still-assigned item, turn drag on, then clear the tile and
                    // RelicInfo. SpawnDragTargetItem reads AssignedItemInfo, so it runs before
                    // Unassign.
                    RelicTileGroupController.UnequipRelic((SID)AssignedItemInfo.SID);
                    Inventory.SpawnDragTargetItem(AssignedItemInfo);

                    Inventory.DragOn();
                    Unassign();
                    RelicInfo = null;
                }
            }
        }

        public bool CheckAssignRelic()
        {
            return (RelicInfo != null);
        }

        /// <summary>
        /// True only while dragging an item whose item data has type Relic.
        /// </summary>
        public bool TryInRelic()
        {
            if (Inventory.IsDrag)
            {
                VItem itemInfo = Inventory.DragTargetItem.ItemInfo;
                if (itemInfo != null)
                {
                    ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
                    if (itemData.Type == ItemTypes.Relic)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Fills the tile from relic data instead of an item: it stores RelicInfo, calls OnAssign,
        /// then sets the icon and grade sprites and a 92 by 96 grade frame. A null relic is
        /// ignored.
        /// </summary>
        public void Assign(VRelic relicInfo)
        {
            if (relicInfo != null)
            {
                RelicInfo = relicInfo;
                RelicData relicData = JsonDataManager.FindRelicDataClone(RelicInfo.Name);

                OnAssign();

                SetIconSprite(TSSpriteEx.GetSpriteName(relicInfo.Name));
                SetGradeSprite(relicData.Grade);

                AssignedItemGrade.rectTransform.sizeDelta = new Vector3(92.0f, 96.0f);
            }
        }
    }
}
