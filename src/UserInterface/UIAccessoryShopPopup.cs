/*
 * Fills an accessory shop when it starts. The level range comes from the selected profile's
 * max-difficulty item level, widened upward by AdditionalItemMaxLevel, and each empty shop slot
 * gets a random accessory-shop equipment inside that range. The same upper bound is shown in the
 * max-level label. While the popup runs, the comparison button toggles IsComparisonMode, and
 * opening the popup also opens the sell group.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.UserInterface
{
    public class UIAccessoryShopPopup : UINPCPopup
    {
        public UILocalizedText MaxItemLevelText;
        public UIShopItemGroup ShopGroup;
        public UINPCSellGroup SellGroup;

        // 나중에 추가되는 레벨대 장비들을 상점에서 볼 수 있도록 Max 레벨을 넓혀 줌
        [Tooltip("나중에 추가되는 레벨대 장비들을 상점에서 볼 수 있도록 Max 레벨을 넓혀 줌")]
        public int AdditionalItemMaxLevel = 0;

        /// <summary>
        /// Flipped on each press of the comparison button in LogicUpdate.
        /// </summary>
        public bool IsComparisonMode { get; set; }

        public VProfile ProfileInfo => GameApp.GetSelectedProfile();
        public VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

        private int ItemLevelByMaxDifficulty => ProfileInfo.GetItemLevelByMaxDifficulty();

        public override void AutoGetComponents()
        {
            ShopGroup = GetComponentInChildren<UIShopItemGroup>();
            SellGroup = GetComponentInChildren<UINPCSellGroup>(); ;
            MaxItemLevelText = this.FindComponent<UILocalizedText>("Rect/Max Item Level Text");
        }

        protected override void OnStart()
        {
            base.OnStart();

            SetGamebleLevelText();
            Setup();
        }

        public override void LogicUpdate()
        {
            base.LogicUpdate();

            if (Singleton<TSInputManager>.Instance.ComparisonButton.CheckState(ButtonStates.ButtonDown))
            {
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
            // The range starts two levels below the profile's level and never drops under 1.
            // Example: level 5 with AdditionalItemMaxLevel 0 gives 3..5; level 2 gives 1..2; level
            // 5 with AdditionalItemMaxLevel 3 gives 3..8.
            int minItemLevel = Mathf.Max(1, ItemLevelByMaxDifficulty - 2);
            int maxItemLevel = ItemLevelByMaxDifficulty + AdditionalItemMaxLevel;

            DropItemData Data = JsonDataManager.FindItemDropDataClone(DropSpawnerNames.AccessoryShop);
            for (int i = 0; i < ShopGroup.ShopItems.Length; i++)
            {
                // Slots that ShopGroup.Contains already reports for this index keep their item;
                // only the others are rolled.
                if (ShopGroup.Contains(i))
                {
                    continue;
                }

                GradeNames gradeName = VItemGenerator.PickGrade(DropSpawnerNames.AccessoryShop);
                int itemLevel = 0;
                VItem Item;

                // The grade stays fixed for the slot, while the level and the equipment name are
                // re-rolled until CreateEquipment returns an item.
                do
                {
                    itemLevel = TSRandomEx.Range(minItemLevel, maxItemLevel + 1);

                    ItemNames itemName = VItemGenerator.PickEquipment(gradeName, itemLevel, Data.EquipmentSlots);
                    Item = VItemGenerator.CreateEquipment(itemName, itemLevel, gradeName);

                } while (null == Item);

                ShopGroup.Setup(Item, i);
            }
        }

        private void SetGamebleLevelText()
        {
            if (MaxItemLevelText != null)
            {
                // Uses the same upper bound Setup rolls against, passed as the single argument to
                // the localized "MaxItemLevel" format string.
                int itemLevel = ItemLevelByMaxDifficulty + AdditionalItemMaxLevel;
                string maxItemLevelKey = JsonDataManager.FindStringClone("MaxItemLevel");
                string maxItemLevelString = string.Format(maxItemLevelKey, itemLevel);
                MaxItemLevelText.SetText(maxItemLevelString);
            }
        }
    }
}
