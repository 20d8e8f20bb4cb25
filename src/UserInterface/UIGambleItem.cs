/*
 * One gamble slot for an equipment slot type: hovering shows a select frame and a details panel,
 * and a right click spends MagicStone to roll a random item for that slot. Setup stores the level
 * ceiling and fills the icon, name and price, and that price is what ClickEvent charges. On a
 * click, a level is drawn near the ceiling and candidates are filtered from unlocked equipment by
 * level, slot and the character's wearable rules. One candidate is picked, a grade is drawn from
 * the gamble data's weighted chances, and the item is created and taken into the inventory before
 * the currency is used. Setup must run before a click so that _price and the ceiling are set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIGambleItem : BeldeRen.TSUIPointerEvent
    {
        /// <summary> 슬롯 타입 </summary>
        public EquipmentSlotTypes Type;

        /// <summary> 아이템 이미지 </summary>
        public Image ItemIcon;

        /// <summary> 이름 텍스트 </summary>
        public UILocalizedText NameText;

        /// <summary> 가격 텍스트 </summary>
        public UILocalizedText PriceText;

        /// <summary> 상세 정보 오프셋 </summary>
        public Vector3 DetailsOffset;

        /// <summary>
        /// Price read from gamble data in SetPriceText; it stays 0 until valid data is found, and a
        /// later failed lookup keeps the previous value.
        /// </summary>
        private int _price;
        /// <summary>
        /// Level ceiling passed to Setup; the price lookup, the details panel and the level range
        /// of the roll all read it.
        /// </summary>
        private int _itemMaxLevelByMaxReached;
        /// <summary>
        /// The one details panel this item spawned, or null when none is shown.
        /// </summary>
        private UIGambleItemDetails _details;

        /// <summary>
        /// Looked up on every access, so the currently selected profile is used, and it may be
        /// null.
        /// </summary>
        private ObmeRix.Data.Game.VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }
        private ObmeRix.Data.VCharacter CharacterInfo { get { return GameApp.GetSelectedCharacter(); } }

        public override void AutoGetComponents()
        {
            ItemIcon = BeldeRen.TSComponentEx.FindComponent<Image>(this, "Item Icon");
            NameText = BeldeRen.TSComponentEx.FindComponent<UILocalizedText>(this, "Name Text");
            PriceText = BeldeRen.TSComponentEx.FindComponent<UILocalizedText>(this, "Price Text");
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            // Hovering shows the Normal select frame and the details panel; OnPointerExit removes
            // both.
            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, transform, null);
            SpawnDetails();
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();
            DespawnSelectSlotFrame();
            DespawnDetails();
        }

        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();

            // A right click is the buy action.
            ClickEvent();
        }

        private void ClickEvent()
        {
            // With no selected profile the click does nothing.
            if (ProfileInfo != null)
            {
                // Affordability gate: if TryUse fails for the stored price, nothing is rolled or
                // charged.
                if (!ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, _price))
                {
                    return;
                }

                // The roll level runs from two below the ceiling up to the ceiling, floored at 1:
                // ceiling 10 gives Range(8, 10), and ceiling 2 gives Range(1, 2).
                int findLevel = BeldeRen.TSRandomEx.Range(Mathf.Max(_itemMaxLevelByMaxReached + -2, 1), _itemMaxLevelByMaxReached);
                BeldeRen.Deck<ItemNames> itemNames = GetCandidates(findLevel);

                // The deck is shuffled only when it holds more than one candidate, so that Pick's
                // choice is random.
                if (itemNames.Count > 1)
                {
                    itemNames.Shuffle();
                }

                ItemNames name = itemNames.Pick();
                // The grade uses the rolled level, while the price uses the ceiling.
                GradeNames grade = PickGradeName(findLevel);

                ObmeRix.Data.VItem itemInfo = ObmeRix.Data.Game.VItemGenerator.CreateEquipment(name, findLevel, grade);

                if (itemInfo != null)
                {
                    BeldeRen.Log.Info(LogTags.Sell, "갬블 판매 아이템({0}, Lv:{1})을 선정했습니다. 아이템을 획득합니다.",
                        name.ToLogString(), findLevel);

                    // Currency is used only after TryTakeItem succeeds and the item has been
                    // handed to the inventory, so a failed take costs nothing.
                    if (UIInventoryHandler.TryTakeItem(itemInfo.Name))
                    {
                        UIInventoryHandler.TakeItem(itemInfo);

                        ProfileInfo.Currency.Use(CurrencyNames.MagicStone, _price);
                        SingletonMonoBehaviour<ObmeRix.Audio.AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Buy_Item);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the candidate deck for a rolled level, and returns an empty deck if the selected
        /// character's data is invalid. An unlocked equipment item is kept only if its data is
        /// valid, its Level matches, it fits this slot Type, and the character can wear its
        /// SubCategory there. Each rejection is logged with its reason.
        /// </summary>
        private BeldeRen.Deck<ItemNames> GetCandidates(int itemLevel)
        {
            BeldeRen.Deck<ItemNames> rt = new BeldeRen.Deck<ItemNames>();
            ObmeRix.Data.CharacterData characterData = ObmeRix.Data.JsonDataManager.FindCharacterDataClone(CharacterInfo.Name);

            if (!BeldeRen.DataValidator.IsValid(characterData))
            {
                return rt;
            }

            ItemNames[] unlockeds = ItemCreateHandler.GetUnlockItems(ItemTypes.Equipment);
            BeldeRen.Log.Info(LogTags.Sell, "갬블 판매 후보 아이템 선정을 시작합니다.");
            ObmeRix.Data.ItemData itemData;

            for (int i = 0; i < unlockeds.Length; i++)
            {
                itemData = ObmeRix.Data.JsonDataManager.FindItemDataClone(unlockeds[i]);

                if (!BeldeRen.DataValidator.IsValid(itemData))
                {
                    continue;
                }

                // Items match on itemLevel % 11: rolled level 13 needs an item of Level 2, while
                // rolled level 8 needs Level 8.
                if (itemLevel % 11 != itemData.Level)
                {
                    BeldeRen.Log.Warning(LogTags.Sell,
                        "{0} 아이템을 갬블 판매 후보 아이템에 추가할 수 없습니다. 레벨이 같지 않습니다. FindLevel: {1} != ItemLevel: {2}",
                        itemData.Name.ToLogString(), itemLevel % 11, itemData.Level);

                    continue;
                }

                if (!itemData.ContainsEquipmentSlot(Type))
                {
                    BeldeRen.Log.Warning(LogTags.Sell,
                        "{0} 아이템을 갬블 판매 후보 아이템에 추가할 수 없습니다. 착용 슬롯이 같지 않습니다. FindSlot : {1} != ItemSlot: {2}",
                        itemData.Name.ToLogString(), Type.ToLogString(), BeldeRen.StringEx.GetString(itemData.EquipmentSlotTypes));

                    continue;
                }

                if (!characterData.ContainsWearable(Type, itemData.SubCategory))
                {
                    BeldeRen.Log.Warning(LogTags.Sell,
                        "{0} 아이템을 갬블 판매 후보 아이템에 추가할 수 없습니다. 캐릭터({1})가 착용 슬롯({2})에 착용할 수 없습니다.",
                        itemData.Name.ToLogString(), CharacterInfo.Name.ToLogString(), Type.ToLogString());

                    continue;
                }

                BeldeRen.Log.Info(LogTags.Sell,
                    "갬블 판매 후보 아이템({0})을 추가합니다.",
                    itemData.Name.ToLogString());

                rt.Add(itemData.Name);
            }

            return rt;
        }

        /// <summary>
        /// Draws a grade by building a pool with one entry per rounded percent of each chance, then
        /// picking a random index. Example: Rare 0.05, Magic 0.25 and Normal 0.70 give 5, 25 and 70
        /// entries, so Magic comes up 25 times in 100. Returns Normal when no gamble data exists
        /// for the level.
        /// </summary>
        private GradeNames PickGradeName(int itemLevel)
        {
            ObmeRix.Data.ItemGambleData itemGambleData = ObmeRix.Data.JsonDataManager.FindItemGambleDataClone(itemLevel);

            if (BeldeRen.DataValidator.IsValid(itemGambleData))
            {
                System.Collections.Generic.List<GradeNames> gradeNames = new System.Collections.Generic.List<GradeNames>();
                int count = 0;

                if (itemGambleData.RareChance > 0.0f)
                {
                    // The percentage is rounded, not truncated: a chance of 0.126 becomes 13
                    // entries.
                    count = (int)System.MathF.Round(itemGambleData.RareChance * 100.0f);

                    for (int i = 0; i < count; i++)
                    {
                        gradeNames.Add(GradeNames.Rare);
                    }
                }

                if (itemGambleData.MagicChance > 0.0f)
                {
                    count = (int)System.MathF.Round(itemGambleData.MagicChance * 100.0f);

                    for (int i = 0; i < count; i++)
                    {
                        gradeNames.Add(GradeNames.Magic);
                    }
                }

                // Normal has no greater-than-zero guard, but a zero or negative chance yields a
                // count below 1 and adds nothing.
                count = (int)System.MathF.Round(itemGambleData.NormalChance * 100.0f);

                for (int i = 0; i < count; i++)
                {
                    gradeNames.Add(GradeNames.Normal);
                }

                int gradePoollingCount = BeldeRen.TSRandomEx.Range(0, gradeNames.Count);
                return gradeNames[gradePoollingCount];
            }

            return GradeNames.Normal;
        }

        /// <summary>
        /// Must be called before the first hover or click, because it sets the ceiling that the
        /// price, the roll and the details read.
        /// </summary>
        public void Setup(int itemLevelByMaxReached)
        {
            _itemMaxLevelByMaxReached = itemLevelByMaxReached;

            SetItemIcon();
            SetNameText();
            SetPriceText();
        }

        private void SetItemIcon()
        {
            if (ItemIcon != null)
            {
                BeldeRen.TSImageEx.SetSprite(ItemIcon, TSSpriteEx.GetSpirteName(Type), false);
            }
        }

        private void SetNameText()
        {
            if (NameText != null)
            {
                NameText.SetText(BeldeRen.StringGetter.GetGambleString(Type));
            }
        }

        /// <summary>
        /// Public because the group refreshes every item's price when MagicStone changes. The text
        /// turns red when there is no profile or TryUse fails for the price, and white otherwise.
        /// </summary>
        public void SetPriceText()
        {
            if (PriceText != null)
            {
                ObmeRix.Data.ItemGambleData itemGambleData = ObmeRix.Data.JsonDataManager.FindItemGambleDataClone(_itemMaxLevelByMaxReached);

                if (BeldeRen.DataValidator.IsValid(itemGambleData))
                {
                    _price = itemGambleData.Price;
                    PriceText.SetText(_price.ToString());
                }

                if (ProfileInfo == null)
                {
                    BeldeRen.TSUITextEx.SetTextColor(PriceText.TextPro, Color.red);
                }
                else
                {
                    if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, _price))
                    {
                        BeldeRen.TSUITextEx.SetTextColor(PriceText.TextPro, Color.white);
                    }
                    else
                    {
                        BeldeRen.TSUITextEx.SetTextColor(PriceText.TextPro, Color.red);
                    }
                }
            }
        }

        /// <summary>
        /// Any previous panel is despawned first, so at most one details panel exists per item. The
        /// new panel is placed at this item's anchored position plus DetailsOffset.
        /// </summary>
        public void SpawnDetails()
        {
            DespawnDetails();

            if (_details == null)
            {
                UIDetails details = BeldeRen.XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.GambleItem);

                if (details != null)
                {
                    _details = details as UIGambleItemDetails;
                    _details.Setup(Type, _itemMaxLevelByMaxReached);
                    _details.anchoredPosition3D = this.rectTransform.anchoredPosition3D + DetailsOffset;
                }
            }
        }

        public void DespawnDetails()
        {
            if (_details != null)
            {
                // Clearing the reference after closing lets the next hover spawn a fresh panel.
                _details.CloseWithFailure();
                _details = null;
            }
        }
    }
}
