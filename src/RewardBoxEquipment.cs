/*
 * Represents an equipment candidate in a reward chest. Setup stores the slot index and item, shows
 * its icon, and shows an outline colored by the item's grade. Select and Deselect show and close
 * the item details popup. TakeItem puts the item into the inventory when
 * UIInventoryHandler.TryTakeItem accepts its name, and otherwise drops it on the ground.
 */
using UnityEngine;

using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix
{
    public class RewardBoxEquipment : RewardBoxItem
    {
        private UIIngameItemDetails _details;

        public VItem ItemInfo { get; private set; }

        public override void Select()
        {
            base.Select();
            SpawnDetails();
        }

        public override void Deselect()
        {
            base.Deselect();
            DespawnDetails();
        }

        public void Setup(int index, VItem itemInfo)
        {
            Index = index;
            ItemInfo = itemInfo;

            SetIcon();

            ShowOutline();
            // The outline color follows the item's grade.
            SetOutlineColor(itemInfo.Grade);
        }

        private void SetIcon()
        {
            string spriteName = TSSpriteEx.GetSpriteName(ItemInfo.Name);
            Renderer.TrySetSprite(spriteName);
        }

        public override void TakeItem()
        {
            // The base call hides the outline before the item is handed over.
            base.TakeItem();

            if (UIInventoryHandler.TryTakeItem(ItemInfo.Name))
            {
                UIInventoryHandler.TakeItem(ItemInfo);
            }
            else
            {
                UIInventoryHandler.ThrowGroundItem(ItemInfo);
            }
        }

        private void SpawnDetails()
        {
            _details = UIManager.Instance.DetailsManager.SpawnIngameDetails(UIDetailsNames.IngameItem, UIDetailPoint) as UIIngameItemDetails;
            if (_details != null)
            {
                _details.Setup(ItemInfo);
            }
        }

        protected void DespawnDetails()
        {
            if (_details != null)
            {
                _details.CloseWithFailure();
                _details = null;
            }
        }
    }
}
