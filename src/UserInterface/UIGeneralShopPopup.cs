/*
 * General store NPC popup that stocks a UIShopItemGroup when it starts. Slots 0 to 2 get random
 * equipment, slot 3 the profile's first potion, slot 4 a ruby key, and every later slot is
 * emptied. The equipment level range comes from the profile's max-difficulty item level plus
 * AdditionalItemMaxLevel, and the same top level is shown in the max-level text. Each press of the
 * comparison button flips IsComparisonMode. Open also opens the sell group.
 */
using DG.Tweening;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIGeneralShopPopup : UINPCPopup
    {
        public UILocalizedText MaxItemLevelText;
        public UIShopItemGroup ShopGroup;
        public UINPCSellGroup SellGroup;
        /// <summary>
        /// Added to the max-difficulty level to raise the top of the equipment level range and the
        /// displayed max level.
        /// </summary>
        public int AdditionalItemMaxLevel = 0;

        public bool IsComparisonMode
        {
            get;
            set;
        }

        public VProfile ProfileInfo
        {
            get
            {
                return GameApp.GetSelectedProfile();
            }
        }

        private int ItemLevelByMaxDifficulty
        {
            get
            {
                return ProfileInfo.GetItemLevelByMaxDifficulty();
            }
        }

        public override void AutoGetComponents()
        {
            ShopGroup = GetComponentInChildren<UIShopItemGroup>();
            SellGroup = GetComponentInChildren<UINPCSellGroup>();
            MaxItemLevelText = this.FindComponent<UILocalizedText>("Rect/Max Item Level Text");
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The text is set before stocking; both use the same sum, ItemLevelByMaxDifficulty +
            // AdditionalItemMaxLevel.
            SetGamebleLevelText();
            Setup();
        }

        public override void LogicUpdate()
        {
            base.LogicUpdate();

            if (Singleton<TSInputManager>.Instance.ComparisonButton.CheckState(ButtonStates.ButtonDown))
            {
                // Each button-down frame flips the mode once.
                if (IsComparisonMode == false)
                {
                    IsComparisonMode = true;
                }
                else
                {
                    IsComparisonMode = false;
                }
            }
        }

        public override void Open()
        {
            base.Open();
            SellGroup.Open();
        }

        private void Setup()
        {
            // Example: max-difficulty level 5 with AdditionalItemMaxLevel 1 gives min 3 and max 6;
            // level 2 gives min 1, because Mathf.Max clamps 0 up to 1.
            int minItemLevel = Mathf.Max(1, ItemLevelByMaxDifficulty - 2);
            int maxItemLevel = ItemLevelByMaxDifficulty + AdditionalItemMaxLevel;
            int itemLevel = 0;
            GradeNames grade;
            ItemNames itemName;

            // Drop data supplies the equipment slots allowed for the shop; it is fetched once for
            // all three picks.
            DropItemData dropData = JsonDataManager.FindItemDropDataClone(DropSpawnerNames.GeneralShop);

            // The grade is picked once per slot and stays fixed while level and item are
            // re-rolled.
            for (int i = 0; i < 3; i++)
            {
                grade = VItemGenerator.PickGrade(DropSpawnerNames.GeneralShop);
                VItem equipmentItem;
                // Keeps rolling until an item not already on sale with the same name and grade is
                // created.
                while (true)
                {
                    // The range call gets maxItemLevel + 1 as its upper bound.
                    itemLevel = TSRandomEx.Range(minItemLevel, maxItemLevel + 1);
                    itemName = VItemGenerator.PickEquipment(grade, itemLevel, dropData.EquipmentSlots);
                    if (ShopGroup.Contains(itemName, grade))
                    {
                        // 이미 팔고 있는 동일 아이템임으로 다시 선택합니다.
                        continue;
                    }

                    // A null result from CreateEquipment also leads to another pick.
                    equipmentItem = VItemGenerator.CreateEquipment(itemName, itemLevel, grade);
                    if (equipmentItem != null)
                    {
                        break;
                    }
                }
                // Registering the item makes the next Contains checks see it, so the three
                // equipment slots hold distinct name and grade pairs.
                ShopGroup.Setup(equipmentItem, i);
            }

            // The potion name is converted through its string form into ItemNames, so both enums
            // must share that member name.
            ItemData itemData = JsonDataManager.FindItemDataClone(TSEnumEx.ConvertTo<ItemNames>(ProfileInfo.Potion.Potion1Name.ToString()));
            ShopGroup.Setup(VItemGenerator.CreateItem(itemData.Name), 3);
            // UIShopItem.Setup clears prices for non-equipment, so the price from item data is set
            // after it.
            ShopGroup.SetPrice(itemData.Currency, itemData.Price, 3);

            itemData = JsonDataManager.FindItemDataClone(ItemNames.RubyKey);
            ShopGroup.Setup(VItemGenerator.CreateItem(ItemNames.RubyKey), 4);
            ShopGroup.SetPrice(itemData.Currency, itemData.Price, 4);

            // Every slot from index 5 onward is cleared with a null item.
            for (int i = 5; i < ShopGroup.ShopItems.Length; i++)
            {
                ShopGroup.Setup(null, i);
            }
        }

        private void SetGamebleLevelText()
        {
            if (MaxItemLevelText != null)
            {
                int maxItemLevel = ItemLevelByMaxDifficulty + AdditionalItemMaxLevel;
                string format = JsonDataManager.FindStringClone("MaxItemLevel");
                string text = string.Format(format, maxItemLevel);
                MaxItemLevelText.SetText(text);
            }
        }

    }
}
