/*
 * One shop slot that shows an item's image, grade, name, category and price, and sells the item on
 * right-click. Setup assigns the item and resets the sales counter. Equipment is priced in magic
 * stone from the level price table; other items get prices from the caller through SetPrice. A
 * purchase checks affordability, then tries a refill, then tries taking the item into the
 * inventory, and pays only when one of those succeeds. After MaxCountOfSales purchases the slot is
 * marked sold out and dimmed. Currency earned and paid events recolor the price text, and hovering
 * spawns a details popup that pointer exit closes.
 */
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIShopItem : TSUIPointerEvent
    {
        public Image ItemImage;
        public Image GradeImage;
        public UILocalizedText NameText;
        public UILocalizedText CategoryText;
        public Image CurrencyImage;
        public UILocalizedText PriceText;
        public Image SellOutImage;
        public Vector3 DetailsPopupOffset;

        public VItem ItemInfo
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

        private CurrencyNames _currencyName;
        private int _price;

        /// <summary>
        /// Purchases allowed per Setup; values above 1 also show the remaining count in the name.
        /// </summary>
        public int MaxCountOfSales = 1;
        /// <summary>
        /// Remaining purchases, reset to MaxCountOfSales whenever Setup receives an item.
        /// </summary>
        private int _countOfSales;
        /// <summary>
        /// Set when the count reaches zero; it blocks purchases and details until the next Setup.
        /// </summary>
        private bool _soldout;

        /// <summary>
        /// The hover details popup, held so only one exists and so pointer exit can close it.
        /// </summary>
        private UIInventoryItemDetails _itemDetails;

        public override void AutoGetComponents()
        {
            ItemImage = this.FindComponent<Image>("Item Image");
            GradeImage = this.FindComponent<Image>("Grade Image");
            NameText = this.FindComponent<UILocalizedText>("Name Layout/Name Text");
            CategoryText = this.FindComponent<UILocalizedText>("Name Layout/Category Text");
            CurrencyImage = this.FindComponent<Image>("Price Text/Currency Image");
            PriceText = this.FindComponent<UILocalizedText>("Price Text");
            SellOutImage = this.FindComponent<Image>("SellOut Image");
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            // Earning and paying can both change affordability, so either event refreshes the
            // price color.
            GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_ERANED, OnGlobalEventRefreshPrice);
            GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_PAYED, OnGlobalEventRefreshPrice);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_ERANED, OnGlobalEventRefreshPrice);
            GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_PAYED, OnGlobalEventRefreshPrice);
        }

        private void OnGlobalEventRefreshPrice(CurrencyNames currencyName)
        {
            // Changes in other currencies can't affect whether this price is affordable.
            if (_currencyName != currencyName)
            {
                return;
            }

            RefreshPriceTextColor();
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            // 선택 슬롯 프레임을 생성
            SpawnSelectSlotFrame(UISelectFrameTypes.Normal,
                transform,
                null);

            // Sold-out slots still show the selection frame but no details.
            if (_soldout == false)
            {
                SpawnItemDetails();
            }
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();

            // 선택 슬롯 프레임을 반환
            DespawnSelectSlotFrame();
            DespawnItemDetails();
        }

        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();

            if (_soldout)
            {
                return;
            }

            // Here and in RefreshPriceTextColor, TryUse acts as an affordability check; payment
            // happens through Use only after the item is delivered.
            if (ProfileInfo.Currency.TryUse(_currencyName, _price) == false)
            {
                return;
            }

            // A refill is tried first; when it succeeds, the item is not added to the inventory
            // and no buy sound plays.
            if (UIInventoryHandler.TryTakeRefill(ItemInfo.Name))
            {
                ProfileInfo.Currency.Use(_currencyName, _price);
                UseCountOfSales();
                return;
            }

            // When neither refill nor take succeeds, nothing is paid and the sales count is
            // unchanged.
            if (UIInventoryHandler.TryTakeItem(ItemInfo.Name))
            {
                UIInventoryHandler.TakeItem(ItemInfo);
                ProfileInfo.Currency.Use(_currencyName, _price);
                UseCountOfSales();
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Buy_Item);
                return;
            }
        }

        public void Setup(VItem itemInfo)
        {
            ItemInfo = itemInfo;
            // The sold-out visuals and flag are cleared on every Setup, including a null item.
            SellOutImage.SetAlpha(0);
            ItemImage.SetAlpha(1f);
            _soldout = false;

            if (ItemInfo != null)
            {
                // The counter is reset before SetNameText, so the name shows the full count.
                ResetMaxCountOfSales();

                SetItemImage();
                SetGradeImage();
                SetNameText();
                SetCategoryText();

                // 장비는 마석 화폐만 사용한다.
                if (ItemInfo.Name.IsEquipment())
                {
                    SetPrice(CurrencyNames.MagicStone);
                }
                else
                {
                    ResetPrice();
                }
            }
            else
            {
                // An empty slot hides everything and has no price; its sales counter keeps the old
                // value.
                ItemImage.SetActive(false);
                GradeImage.SetActive(false);
                NameText.SetActive(false);
                CategoryText.SetActive(false);
                ResetPrice();
            }
        }

        private void SetItemImage()
        {
            string spriteName = ItemInfo.Name.GetSpriteName();
            ItemImage.SetSprite(spriteName);
            ItemImage.SetActive(true);
        }

        private void SetGradeImage()
        {
            string spriteName = ItemInfo.Grade.GetItemSlotGradeName();
            GradeImage.SetSprite(spriteName);
            GradeImage.SetActive(true);
        }

        private void SetNameText()
        {
            string text;
            // Example: MaxCountOfSales 3 with 2 left shows "Name(2)"; a single-sale item, or a
            // count of 0, shows only the name.
            if (MaxCountOfSales > 1 && _countOfSales > 0)
            {
                text = string.Format("{0}({1})", ItemInfo.Name.GetString(), _countOfSales);
            }
            else
            {
                text = ItemInfo.Name.GetString();
            }
            NameText.SetText(ItemInfo.Grade.ToColorGradeString(text));
            NameText.SetActive(true);
        }

        private void SetCategoryText()
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(ItemInfo.Name);
            string text = itemData.SubCategory.GetString();
            CategoryText.SetText(text);
            CategoryText.SetActive(true);
        }

        private void UseCountOfSales()
        {
            // Example: with MaxCountOfSales 1, the first purchase takes the count from 1 to 0 and
            // the slot becomes sold out.
            _countOfSales--;

            if (_countOfSales <= 0)
            {
                _soldout = true;
                SellOutImage.SetAlpha(0.7f);
                ItemImage.SetAlpha(0.3f);
            }

            // Only multi-sale items show a count, so only they need the name redrawn.
            if (MaxCountOfSales > 1)
            {
                SetNameText();
            }
        }

        private void ResetMaxCountOfSales()
        {
            _countOfSales = MaxCountOfSales;
        }

        public void ResetPrice()
        {
            // Currency None with price 0 marks the slot as unpriced, and the price UI is hidden.
            _currencyName = CurrencyNames.None;
            _price = 0;

            if (ItemInfo != null)
            {
                Log.Info(LogTags.Sell, "판매하는 아이템({0}, Lv.{1})의 비용을 초기화합니다.",
                    ItemInfo.Name.ToLogString(), ItemInfo.Level);
            }
            else
            {
                Log.Info(LogTags.Sell, "판매하는 아이템의 비용을 초기화합니다.");
            }

            CurrencyImage.SetActive(false);
            PriceText.SetActive(false);
        }

        public void SetPrice(CurrencyNames currencyName)
        {
            // Looks up the price row for the item's level and picks the amount by grade; a missing
            // row logs a warning and clears the price.
            ItemPriceData itemPriceData = JsonDataManager.FindItemPriceDataClone(ItemInfo.Level);
            if (itemPriceData.IsValid())
            {
                SetPrice(currencyName, itemPriceData.GetPrice(ItemInfo.Grade));
            }
            else
            {
                Log.Warning(LogTags.Sell, "판매하는 아이템({0}, Lv.{1})의 비용 정보를 찾을 수 없습니다.",
                    ItemInfo.Name.ToLogString(), ItemInfo.Level);
                ResetPrice();
            }
        }

        public void SetPrice(CurrencyNames currencyName, int price)
        {
            _currencyName = currencyName;
            _price = price;

            Log.Info(LogTags.Sell, "판매하는 아이템({0}, Lv.{1})의 비용({2},{3})을 설정합니다.",
                ItemInfo.Name.ToLogString(), ItemInfo.Level, _currencyName, _price);

            CurrencyImage.SetSprite(currencyName.GetSpriteName());
            CurrencyImage.SetActive(true);

            RefreshPriceTextColor();

            PriceText.SetText(_price.ToString());
            PriceText.SetActive(true);
        }

        /// <summary>
        /// White when the profile can currently pay the price, red when it can't.
        /// </summary>
        private void RefreshPriceTextColor()
        {
            if (ProfileInfo.Currency.TryUse(_currencyName, _price))
            {
                PriceText.SetTextColor(Color.white);
            }
            else
            {
                PriceText.SetTextColor(Color.red);
            }
        }

        protected void SpawnItemDetails()
        {
            if (ItemInfo == null)
            {
                return;
            }

            // One details popup per slot; a repeated pointer enter keeps the existing one.
            if (_itemDetails != null)
            {
                return;
            }

            UIDetails itemDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.InventoryItem);
            if (itemDetails != null)
            {
                _itemDetails = itemDetails as UIInventoryItemDetails;
                // CustomPosition is set before Setup receives the slot's anchored position plus
                // DetailsPopupOffset.
                _itemDetails.CustomPosition = true;
                Vector3 pos = (rectTransform.anchoredPosition3D + DetailsPopupOffset);
                _itemDetails.Setup(ItemInfo, pos, ItemDetailsShortcutTypes.ShopItem, false);

                // Only magic stone and gold write an amount to the details price; any other
                // currency, including None, leaves it unset, while SetColor still runs with the
                // price.
                if (_currencyName == CurrencyNames.MagicStone)
                {
                    _itemDetails.Price.SetMagicStone(_price);
                }
                else if (_currencyName == CurrencyNames.Gold)
                {
                    _itemDetails.Price.SetGoldText(_price);
                }

                _itemDetails.Price.SetColor(_price);
            }
        }

        protected void DespawnItemDetails()
        {
            if (_itemDetails != null)
            {
                // Closed as a failure and the reference dropped, so the next hover spawns a new
                // popup.
                _itemDetails.CloseWithFailure();
                _itemDetails = null;
            }
        }
    }
}
