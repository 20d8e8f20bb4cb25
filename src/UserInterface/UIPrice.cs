/*
 * A pooled price label with a currency icon and an amount. Setup stores the currency and price,
 * sets the icon and draws the text. While the global events are registered, every CURRENCY_PAYED
 * or CURRENCY_ERANED event for the same currency redraws the text. The amount turns the Decrease
 * color whenever the selected profile's Currency.TryUse returns false for it. The error animation
 * works like the one in UIInteraction but also tints the icon, and Awake records default colors
 * that OnSpawn restores.
 */
using DG.Tweening;
using Lean.Pool;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIPrice : XBehaviour, IPoolable
    {
        public RectTransform Rect;
        public UICanvasGroupFader CanvasGroupFader;
        public TextMeshProUGUI InteractionText;
        public Image PriceImage;
        public UIFollowObject FollowObject;
        public Vector3 ErrorPunch;

        private Color _defaultTextColor;
        private Color _defaultImageColor;
        private Tweener _errorTweener;

        private CurrencyNames _currencyName;
        private int _price;

        /// <summary>
        /// Read again on every access, so price checks always use the profile that is selected at
        /// that moment.
        /// </summary>
        protected VProfile ProfileInfo
        {
            get { return GameApp.GetSelectedProfile(); }
        }

        public override void AutoGetComponents()
        {
            Rect = this.FindComponent<RectTransform>(nameof(Rect));
            CanvasGroupFader = GetComponentInChildren<UICanvasGroupFader>();
            FollowObject = GetComponent<UIFollowObject>();
            PriceImage = GetComponentInChildren<Image>();
            InteractionText = GetComponentInChildren<TextMeshProUGUI>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // Every registration here needs a matching Unregister below with the same handler, or
            // events would still reach the handler after it is unregistered.
            GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_PAYED, RefreshText);
            GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_ERANED, RefreshText);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_PAYED, RefreshText);
            GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_ERANED, RefreshText);
        }

        protected virtual void Awake()
        {
            // InteractionText and PriceImage must be assigned before Awake, because these reads
            // are not null-checked.
            _defaultTextColor = InteractionText.color;
            _defaultImageColor = PriceImage.color;
        }

        public void OnSpawn()
        {
            ResetTextColor();
            ResetImageColor();
        }

        public void OnDespawn()
        {

        }

        public void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        private void RefreshText(CurrencyNames currencyName)
        {
            // Events for other currencies are ignored, so only labels showing that currency are
            // redrawn.
            if(_currencyName == currencyName)
            {
                SetPriceText();
            }
        }

        public void Setup(CurrencyNames currencyName, int price)
        {
            // A currency of None only logs a warning, and setup continues with that value.
            if(currencyName == CurrencyNames.None)
            {
                Log.Warning("가격의 재화(None)가 설정되지 않았습니다.");
            }

            _currencyName = currencyName;
            _price = price;

            SetCurrencyImage();
            SetPriceText();
        }

        private void SetCurrencyImage()
        {
            if (PriceImage != null)
            {
                PriceImage.SetSprite(_currencyName.GetSpriteName(), true);
            }
        }

        private void SetPriceText()
        {
            if (InteractionText != null)
            {
                string priceText = _price.GetDigitString();
                // When TryUse returns false, the formatted amount is wrapped in the Decrease color
                // markup. Otherwise it keeps the text's own color.
                if (!ProfileInfo.Currency.TryUse(_currencyName, _price))
                {
                    priceText = ColorStringEx.ToColorValueString(StringColorTypes.Decrease, priceText);
                }

                InteractionText.SetText(priceText);
            }
        }

        public void PlayErrorAnimation()
        {
            // 중복 재생 금지. 재생 중인 에러 효과가 추가 재생될 수 없습니다.
            if (_errorTweener == null)
            {
                SetTextColor(Color.red);
                SetImageColor(Color.red);
                // Same 1-second, 10-vibration punch as UIInteraction. The callbacks below restore
                // both colors before clearing the tweener, so a new error animation can start only
                // after they are restored.
                _errorTweener = Rect.DOPunchPosition(ErrorPunch, 1f, vibrato: 10);
                _errorTweener.onComplete += ResetTextColor;
                _errorTweener.onComplete += ResetImageColor;
                _errorTweener.onComplete += ResetTweener;
            }
        }

        public void SetTextColor(Color textColor)
        {
            if (InteractionText != null)
            {
                InteractionText.SetTextColor(textColor);
            }
        }

        public void ResetTextColor()
        {
            if (InteractionText != null)
            {
                InteractionText.SetTextColor(_defaultTextColor);
            }
        }

        private void SetImageColor(Color color)
        {
            if (PriceImage != null)
            {
                PriceImage.SetColor(color);
            }
        }

        private void ResetImageColor()
        {
            if (PriceImage != null)
            {
                PriceImage.SetColor(_defaultImageColor);
            }
        }

        private void ResetTweener()
        {
            _errorTweener = null;
        }
    }
}
