/*
 * A single tile in the NPC sell row that lets the player buy the item it holds for MagicStone. A
 * right-click asks the inventory handler whether the item can be taken and checks that the price
 * can be paid. If both checks pass, it moves the item into the inventory, charges the price, and
 * clears the tile and its stored slot. It then asks the parent UINPCSellGroup to close the gap.
 * Hovering spawns and removes a selection frame, and the item details panel shows the sell-by-NPC
 * shortcut.
 */
using UnityEngine;
using UnityEngine.UI;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Audio;

namespace ObmeRix.UserInterface
{
    public class UISellSlotTile : UIItemSlotTile
    {
        //============================================================
        //  변수
        //============================================================
        //------------------------------------------------------------
        //  컴포넌트
        //----------------------------------------------------------
        public UINPCSellGroup Group;


        //============================================================
        //  컴포넌트 설정
        //============================================================
        //------------------------------------------------------------
        //  AutoGetComponents
        //----------------------------------------------------------
        public override void AutoGetComponents()
        {
            Group = GetComponentInParent<UINPCSellGroup>();
        }

        //------------------------------------------------------------
        //  OnPointerEnter
        //----------------------------------------------------------
        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            // Hovering shows a Normal selection frame on this tile's transform, and OnPointerExit
            // removes it.
            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, this.transform, null);
        }

        //------------------------------------------------------------
        //  OnPointerExit
        //----------------------------------------------------------
        public override void OnPointerExit()
        {
            base.OnPointerExit();

            DespawnSelectSlotFrame();
        }

        //------------------------------------------------------------
        //  OnPointerClickRight
        //----------------------------------------------------------
        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();

            if (IsAssigned)
            {
                if (UIInventoryHandler.TryTakeItem(AssignedItemInfo.Name))
                {
                    var price = GetSellingPrice();

                    // If TryUse fails, nothing is taken or charged, but LineUpTiles below still
                    // runs.
                    if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, price))
                    {
                        UIInventoryHandler.TakeItem(AssignedItemInfo);
                        AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Buy_Item);

                        // Currency is spent only after the item has been handed to the inventory.
                        ProfileInfo.Currency.Use(CurrencyNames.MagicStone, price);
                        // The stored slot is cleared by this tile's Index, so the profile list
                        // still matches the row before LineUpTiles shifts items left.
                        ProfileInfo.Statistics.UnregisterItemForSale(this.Index);
                        Unassign();
                    }

                    // This runs after every successful TryTakeItem, whether or not the purchase
                    // went through.
                    Group.LineUpTiles();
                }
            }
        }

        //------------------------------------------------------------
        //  SpawnItemDetails
        //----------------------------------------------------------
        protected override void SpawnItemDetails()
        {
            base.SpawnItemDetails();

            if (_details != null)
            {
                // When details exist, their shortcut hints switch to the SellByNPC set.
                _details.RefreshShortcut(ItemDetailsShortcutTypes.SellByNPC);
            }
        }

        //------------------------------------------------------------
        //  GetSellingPrice
        //----------------------------------------------------------
        private int GetSellingPrice()
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(AssignedItemInfo.Name);
            if (DataValidator.IsValid(itemData))
            {
                // Only equipment gets a price here. Any other item type, or missing or invalid
                // item or price data, falls through to 0.
                if (itemData.Type == ItemTypes.Equipment)
                {
                    ItemPriceData priceData = JsonDataManager.FindItemPriceDataClone(AssignedItemInfo.Level);
                    if (DataValidator.IsValid(priceData))
                    {
                        // The price is the grade price for the item's level times SellMultiplier,
                        // rounded. For example, 150 × 0.25 = 37.5 rounds to 38, because
                        // Mathf.RoundToInt rounds halves to the even integer.
                        return Mathf.RoundToInt(priceData.GetPrice(AssignedItemInfo.Grade) * priceData.SellMultiplier);
                    }
                }
            }
            // A price of 0 is still passed to TryUse and Use.
            return 0;
        }

        //============================================================
        //  아이템
        //============================================================
        //------------------------------------------------------------
        //  Assign
        //----------------------------------------------------------
        public override void Assign(VItem itemInfo)
        {
            base.Assign(itemInfo);

            // itemInfo must be non-null here, because its Name is read for the log line.
            Log.Info(LogTags.Item, "판매하는 아이템({0})을 슬롯({1}, {2})에 할당합니다.", itemInfo.Name.ToLogString(), SlotType, Index);
        }
    }
}
