/*
 * Fills an equipment shop when it starts. The level range comes from the selected profile's
 * max-difficulty item level, widened upward by AdditionalItemMaxLevel, and every shop slot gets a
 * random equipment-shop item that the group does not already hold with the same grade. The same
 * upper bound is shown in the max-level label. While the popup runs, the comparison button toggles
 * IsComparisonMode, and opening the popup also opens the sell group.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.UserInterface
{
    public class UIEquipmentShopPopup : UINPCPopup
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
            // Example: level 6 with AdditionalItemMaxLevel 2 gives 4..8; level 1 gives 1..1.
            int minItemLevel = Mathf.Max(1, ItemLevelByMaxDifficulty - 2);
            int maxItemLevel = ItemLevelByMaxDifficulty + AdditionalItemMaxLevel;

            DropItemData Data = JsonDataManager.FindItemDropDataClone(DropSpawnerNames.EquipmentShop);
            // Unlike the accessory shop, no slot is skipped here; each slot index is filled on
            // every start.
            for (int i = 0; i < ShopGroup.ShopItems.Length; i++)
            {
                GradeNames gradeName = VItemGenerator.PickGrade(DropSpawnerNames.EquipmentShop);
                int itemLevel = 0;
                ItemNames itemName;
                VItem Item;

                // The grade stays fixed per slot. Level and name are re-rolled until the
                // name/grade pair is not already in the group and creation returns an item, which
                // keeps duplicate pieces of the same grade out of the shop.
                while (true)
                {
                    itemLevel = TSRandomEx.Range(minItemLevel, maxItemLevel + 1);
                    itemName = VItemGenerator.PickEquipment(gradeName, itemLevel, Data.EquipmentSlots);

                    if (ShopGroup.Contains(itemName, gradeName) == false)
                    {
                        Item = VItemGenerator.CreateEquipment(itemName, itemLevel, gradeName);
                        if (Item != null)
                            break;
                    }
                }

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
