/*
 * Shows one relic slot in the inventory. On Awake it marks itself as a relic slot, and it finds
 * its group controller two levels up. On Assign it registers the relic with RelicCollectionManager
 * and resizes the grade frame. Left and right clicks do nothing here; UIRelicUniqueTile adds click
 * handling on top.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using BeldeRen;
using ObmeRix;
using ObmeRix.Data;

namespace ObmeRix.UserInterface
{
    public class UIRelicSlotTile : UIInvenSlotTile
    {
        public ItemAssingedSlots AssingedSlot = ItemAssingedSlots.EquipRelicSlot;

        public UIRelicSlotTileGroupController RelicTileGroupController;
        public Image WearableSlotFrame;

        protected override void Awake()
        {
            base.Awake();
            SlotType = SlotTypes.Relic;
        }

        public override void AutoGetComponents()
        {
            WearableSlotFrame = this.FindComponent<Image>("Wearable Slot Frame");
            // The controller must sit on the grandparent; UIRelicUniqueTile overrides this to look
            // three levels up.
            RelicTileGroupController = transform.parent.parent.GetComponent<UIRelicSlotTileGroupController>();
        }

        /// <summary>
        /// Index is the tile's position in the group's RelicSlotTiles array, passed in by the
        /// group's Setup.
        /// </summary>
        public void Setup(int index)
        {
            Index = index;
        }

        public void RegisterButton()
        {
            RelicTileGroupController.BreakNormalButton(Index);
        }

        public override void OnPointerUpClickLeft()
        {
            base.OnPointerUpClickLeft();
        }

        public override void MouseEnterEvent()
        {
            base.MouseEnterEvent();
            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, this.transform);
        }

        public override void MouseExitEvent()
        {
            base.MouseExitEvent();
        }

        public override void MouseClickEvent()
        {
        }

        public override void RightEvent()
        {
        }

        public override void Assign(VItem itemInfo)
        {
            // A null item is ignored entirely, so base.Assign is not called for it.
            if (itemInfo != null)
            {
                base.Assign(itemInfo);

                // The item name's text is parsed as a relic name; an item whose name yields
                // RelicNames.None is assigned but neither registered nor resized.
                RelicNames relicName = TSEnumEx.ConvertTo<RelicNames>(itemInfo.Name.ToString());
                if (relicName != RelicNames.None)
                {
                    Singleton<RelicCollectionManager>.Instance.TryTakeRelic(relicName);

                    AssignedItemGrade.rectTransform.sizeDelta = new Vector3(90.0f, 90.0f);
                }
            }
        }

        public void ShowWearableFrame()
        {
            WearableSlotFrame.SetActive(true);
        }

        public void HideWearableFrame()
        {
            WearableSlotFrame.SetActive(false);
        }
    }
}
