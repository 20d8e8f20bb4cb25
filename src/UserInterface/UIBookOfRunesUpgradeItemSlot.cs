/*
 * Item slot in the rune book's upgrade view. Hovering with the pointer shows a selection frame and
 * an inventory-style details popup placed relative to the slot, and leaving removes both.
 * CreateAndAssign builds a preview item that applies a runeword to a source item, and
 * Actiavte/Deactiavte switch the icon between normal and greyed-out drawing.
 */
using DG.Tweening;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIBookOfRunesUpgradeItemSlot : UIItemSlotTile
    {
        public void Actiavte()
        {
            // A null material draws the icon normally; Deactiavte swaps in the shared deactivate
            // material.
            AssignedItemIcon.AnimationImage.material = null;
        }

        public void Deactiavte()
        {
            AssignedItemIcon.AnimationImage.material = MaterialEx.GetDeactivateMaterial();
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, transform);
            SpawnItemDetails();
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();

            DespawnSelectSlotFrame();
            DespawnItemDetails();
        }

        public void SpawnDetails()
        {
            SpawnItemDetails();
        }

        protected override void SpawnItemDetails()
        {
            // Any details popup this slot already has is removed first, so repeated calls never
            // stack popups.
            DespawnItemDetails();

            if (AssignedItemInfo == null)
                return;

            if (_details != null)
                return;

            // The details popup is placed at the slot's anchored position shifted by
            // DetailsPopupOffset, and uses the rune book layout.
            UIDetails spawnDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.InventoryItem);
            if (spawnDetails != null)
            {
                _details = spawnDetails;

                (spawnDetails as UIInventoryItemDetails).SetupRunbook(AssignedItemInfo, rectTransform.anchoredPosition3D + DetailsPopupOffset);
            }
        }

        public void CreateAndAssign(ItemNames runewordName, VItem itemInfo)
        {
            if (runewordName == ItemNames.None)
                return;

            // The preview is a Rare item of the runeword's equipment at the source item's level.
            // It is upgraded to the runeword and then takes the source item's options. If creation
            // returns null, the slot keeps its previous item.
            VItem instantItemInfo = VItemGenerator.CreateEquipment(runewordName, itemInfo.Level, GradeNames.Rare);
            if (instantItemInfo != null)
            {
                instantItemInfo.UpgradeRuneword(runewordName);
                instantItemInfo.CopyOptions(itemInfo);
                Assign(instantItemInfo);
            }
        }
    }
}
