/*
 * Base class for item tooltip panels. AutoGetComponents binds each section from fixed child paths
 * under "Rect", and the protected helpers fill one section each from ItemInfo, the item instance,
 * and ItemData, its data looked up by name. A subclass assigns both properties before calling the
 * helpers, since most of them read one or the other. Base stats are filled at once and compared
 * with the item equipped in the matching slot, while sub stats are hidden and filled through
 * CoroutineNextFrame.
 */
namespace ObmeRix.UserInterface
{
    using DG.Tweening;
    using Rewired;
    using System;
    using ObmeRix.Data;
    using ObmeRix.Data.Game;
    using ObmeRix.Setting;
    using System.Text;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using BeldeRen;
    using TMPro;

    public class UIItemDetails : UIDetails
    {
        /// <summary>
        /// Root "Rect" image; its sprite is the grade box and its sizeDelta drives placement in
        /// subclasses.
        /// </summary>
        public Image BackgroundImage;
        public TSUIAnimationImage ItemImage = null;
        public TextMeshProUGUI NameText = null;
        public TextMeshProUGUI GradeAndSubCategoryText = null;
        public TextMeshProUGUI ItemLevelText = null;
        public TextMeshProUGUI AvailableClassText = null;  // 착용 가능한 클래스. 툴팁.
        public UIItemDetailsBaseStats BaseStats = null;
        public UIItemDetailsSubStats SubStats = null;
        public UIItemDetailsRuneStat RuneStat = null;
        public UIItemDetailsDescription Description = null;
        public UIItemDetailsDescription CategoryDescription = null;
        public UIItemDetailsDescription SubDescription = null;
        public UIItemDetailsPrice Price = null;

        /// <summary>
        /// Added to the background height when a subclass works out vertical placement.
        /// </summary>
        public Vector3 PointOffset;
        public VItem ItemInfo { get; set; }
        public ItemData ItemData { get; set; }

        /// <summary>
        /// Supplies the grade, level and range text and the stat option arrays used by the helpers
        /// below.
        /// </summary>
        protected UIItemDetailsHandler _handler = new UIItemDetailsHandler();
        protected UIRunewordHandler _runeHandler = new UIRunewordHandler();

        #region Properties
        protected VProfile ProfileInfo
        {
            get
            {
                // Read anew on every access, so it follows whichever profile is selected at that
                // moment.
                return GameApp.GetSelectedProfile();
            }
        }
        #endregion

        #region #Initialize
        public override void AutoGetComponents()
        {
            BackgroundImage = this.FindComponent<Image>("Rect");
            ItemImage = this.FindComponent<TSUIAnimationImage>("Rect/Item Image/Image");

            NameText = this.FindComponent<TextMeshProUGUI>("Rect/Name Text");
            GradeAndSubCategoryText = this.FindComponent<TextMeshProUGUI>("Rect/Grade and SubCategory Text");
            ItemLevelText = this.FindComponent<TextMeshProUGUI>("Rect/Item Level Text");
            BaseStats = this.FindComponent<UIItemDetailsBaseStats>("Rect/#Base Stats");
            SubStats = this.FindComponent<UIItemDetailsSubStats>("Rect/#Sub Stats");
            RuneStat = this.FindComponent<UIItemDetailsRuneStat>("Rect/#Rune Stat");
            Description = this.FindComponent<UIItemDetailsDescription>("Rect/#Description");
            CategoryDescription = this.FindComponent<UIItemDetailsDescription>("Rect/#Category Description");
            SubDescription = this.FindComponent<UIItemDetailsDescription>("Rect/#Sub Description");
            Price = GetComponentInChildren<UIItemDetailsPrice>();
            AvailableClassText = this.FindComponent<TextMeshProUGUI>("Rect/#LastInText/Available Class Text");
        }
        #endregion

        #region Refresh
        // 세팅 상세 정보 용
        protected void SetDetailsBoxImage(GradeNames gradeName)
        {
            if (gradeName == GradeNames.None)
            {
                // An item without a grade is drawn with the Normal box.
                gradeName = GradeNames.Normal;
            }

            string gradeBoxName = TSSpriteEx.GetGradeBoxName(gradeName);
            BackgroundImage.SetSprite(gradeBoxName, false);
        }

        // 아이템 이미지 애니메이션 설정
        protected void SetItemImage(ItemNames itemName)
        {
            ItemImage.SetStartAndLoopSprite(itemName);
        }

        #region Price
        protected void SetSellingPrice(int itemLevel, GradeNames gradeName)
        {
            // Only an Equipment item with a price row for its level shows a price; a failure at
            // any step hides the price section.
            if (!DataValidator.IsValid(ItemData))
            {
                Price.Deactivate();
                return;
            }

            if (ItemData.Type != ItemTypes.Equipment)
            {
                Price.Deactivate();
                return;
            }

            ItemPriceData priceData = JsonDataManager.FindItemPriceDataClone(itemLevel);
            if (!DataValidator.IsValid(priceData))
            {
                Price.Deactivate();
                return;
            }

            // Example: a grade price of 1000 with SellMultiplier 0.25 gives 250, rounded to the
            // nearest integer before display.
            int calcPrice = Mathf.RoundToInt(priceData.GetPrice(gradeName) * priceData.SellMultiplier);
            Price.SetMagicStone(calcPrice);
        }

        protected void ResetSellingPrice()
        {
            Price.Deactivate();
        }
        #endregion

        #region NameText
        protected void RefreshNameText(VItem itemInfo)
        {
            string itemName = StringGetter.GetString(itemInfo.Name);
            // The prefix for the item's Difficulty, a space, then the localized name.
            string content = StringGetter.GetPrefixString(itemInfo.Difficulty) + " " + itemName;
            SetNameText(content);
        }

        protected void RefreshNameText(ItemNames itemName)
        {
            SetNameText(StringGetter.GetString(itemName));
        }

        protected void SetNameText(string content)
        {
            NameText.SetText(content, true);
            NameText.SetActive(true);
        }
        #endregion

        #region GradeAndSubCategoryText
        protected void SetGradeAndSubCategoryText(VItem itemInfo)
        {
            string contentText = _handler.GetGradeAndSubCategoryText(itemInfo);

            // Text containing "None" counts as empty; the line is then reset and hidden.
            if (!IsNullString(contentText))
            {
                GradeAndSubCategoryText.SetText(contentText, true);
                GradeAndSubCategoryText.SetActive(true);
                return;
            }

            ResetGradeAndTypeText();
        }

        protected void ResetGradeAndTypeText()
        {
            GradeAndSubCategoryText.ResetText();
            GradeAndSubCategoryText.SetActive(false);
        }
        #endregion

        #region DescriptionText
        protected void RefreshDescriptionText(string[] descValues = null)
        {
            // Invalid ItemData leaves the description untouched.
            if (!DataValidator.IsValid(ItemData))
                return;

            // Swap the text entirely for souls.
            if (ItemData.Type == ItemTypes.Soulgem)
            {
                string content = StringGetter.GetSoulGemDescString(ItemData.Name);
                Description.SetDescriptionText(content);
                return;
            }

            // Valid descValues are passed with the name to GetDescString; otherwise the plain
            // description string for the name is used.
            if (DataValidator.IsValid(descValues))
            {
                string content = StringGetter.GetDescString(ItemData.Name, descValues);
                Description.SetDescriptionText(content);
                return;
            }

            string content2 = StringGetter.GetDescString(ItemData.Name);
            Description.SetDescriptionText(content2);
        }
        #endregion

        protected void RefreshSubDescriptionText(ItemNames itemName)
        {
            SubDescription.SetSubDescriptionText(itemName);
        }

        #region Rune Option
        protected void RefreshRuneOptionText(VItem itemInfo, bool isShowRange = false)
        {
            RuneStat.Refresh(itemInfo, isShowRange);
        }
        #endregion

        #region ItemStat

        #region Required Level
        protected void RefreshRequiredLevel(ItemTypes itemType, int itemLevel)
        {
            // Level 0 or a non-equipment item hides the line; handler text containing "None"
            // leaves the line as it was.
            if (itemLevel == 0)
            {
                ItemLevelText.SetActive(false);
                ItemLevelText.ResetText();
                return;
            }

            if (itemType != ItemTypes.Equipment)
            {
                ItemLevelText.SetActive(false);
                ItemLevelText.ResetText();
                return;
            }

            string levelText = _handler.GetItemLevelText(itemLevel);
            if (!IsNullString(levelText))
            {
                ItemLevelText.SetActive(true);
                ItemLevelText.SetText(levelText, true);
            }
        }
        #endregion

        #region AvilableText
        protected void RefreshAvilableText()
        {
            // The character selected now decides whether the item is wearable.
            VCharacter selecedCharacter = GameApp.GetSelectedCharacter();
            
            if (DataValidator.IsValid(ItemData))
            {
                string avilableText;
                
                // Checked in order: not wearable by the selected character, then not droppable; an
                // item that passes both hides the line, and invalid ItemData leaves it untouched.
                if (!ItemData.ContainsWearable(selecedCharacter.Name))
                {
                    avilableText = JsonDataManager.FindStringClone("Item_Details_Wearable");
                }
                else if (!ItemTypeChecker.IsDroppable(ItemData.Type))
                {
                    avilableText = JsonDataManager.FindStringClone("Item_Details_NotDiscard");
                }
                else
                {
                    AvailableClassText.SetActive(false);
                    return;
                }
                
                AvailableClassText.SetText(avilableText, true);
                AvailableClassText.SetActive(true);
            }
        }


        #endregion

        #region Stats
        protected void RefreshStats()
        {
            if (ItemInfo != null)
            {
                RefreshBaseStats(ItemInfo);

                // Sub stats are hidden now and filled later through CoroutineNextFrame; with no
                // ItemInfo both stat blocks are hidden.
                SubStats.SetActive(false);
                CoroutineNextFrame(RefrehSubStats);
                return;
            }

            BaseStats.SetActive(false);
            SubStats.SetActive(false);
        }

        protected void RefrehSubStats()
        {
            RefreshSubStats(ItemInfo);
        }

        protected void RefreshBaseStats(VItem itemInfo)
        {
            ItemOption[] baseOption = _handler.GetBaseStats(itemInfo);
            // A null option array leaves BaseStats in its previous state.
            if (baseOption != null)
            {
                BaseStats.Refresh(baseOption);
                BaseStats.SetActive(true);
            }

            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            // Only equipment gets compare values; every other type has them hidden.
            if (itemData.Type == ItemTypes.Equipment)
            {
                CompareStatValues(itemInfo, itemData);
                return;
            }

            BaseStats.HideCompareValue();
        }

        protected void RefreshSubStats(VItem itemInfo)
        {
            ItemOption[] subOption = _handler.GetTypeStats(itemInfo, ItemOptionTypes.Sub);
            if (subOption != null)
            {
                SubStats.Refresh(subOption);
                SubStats.SetActive(true);
            }
        }

        private void CompareStatValues(VItem itemInfo, ItemData itemData)
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                VItem compareItem = null;

                // An item sitting in an equipment slot is compared against whatever is equipped in
                // its own slot type; an item elsewhere uses the first slot type listed in its
                // data.
                if (itemInfo.AssingedSlot == ItemAssingedSlots.EquipmentSlot)
                {
                    compareItem = profile.Inventory.FindEquiped(itemInfo.EquipedSlotType);
                }
                else
                {
                    compareItem = profile.Inventory.FindEquiped(itemData.EquipmentSlotTypes[0]);
                }

                // With nothing equipped, null is passed as the other side of both comparisons.
                if (compareItem == null)
                {
                    BaseStats.CompareBaseStatValue(_handler.GetTypeStats(itemInfo, ItemOptionTypes.Base), null);
                    BaseStats.CompareTypeStatValue(_handler.GetTypeStats(itemInfo, ItemOptionTypes.ByType), null);
                }
                else
                {
                    BaseStats.CompareBaseStatValue(_handler.GetTypeStats(itemInfo, ItemOptionTypes.Base), _handler.GetTypeStats(compareItem, ItemOptionTypes.Base));
                    BaseStats.CompareTypeStatValue(_handler.GetTypeStats(itemInfo, ItemOptionTypes.ByType), _handler.GetTypeStats(compareItem, ItemOptionTypes.ByType));
                }
            }
        }
        #endregion

        #endregion  // ItemStat End
        #endregion  // Refresh End

        // Range
        public StringBuilder ShowRange(string value)
        {
            // Range formatting is handed to the handler, the same one that builds the stat text.
            return _handler.ShowRange(value);
        }

        public StringBuilder HideRange(string value)
        {
            return _handler.HideRange(value);
        }

        protected bool IsNullString(string text)
        {
            // Matches "None" anywhere in the text, so any text containing that word is treated as
            // empty.
            if (text.Contains("None"))
            {
                return true;
            }

            return false;
        }
    }

}
