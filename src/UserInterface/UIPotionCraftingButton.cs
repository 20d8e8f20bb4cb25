/*
 * Hold-to-spend button that pays magic stones toward the equipped potion's upgrade price. A left
 * press pays the current step once. While the button is held, holding past 0.3 seconds makes it
 * pay every frame with a step that grows with hold time. When the remaining price reaches zero,
 * the potion is upgraded and a sound plays. CallClickEvent resets the hold state, and Refresh
 * locks the button when not even one stone is available.
 */
using TMPro;
using BeldeRen;
using ObmeRix.Audio;
using ObmeRix.Data.Game;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	/// <summary>
	/// 누르고 있으면 마석을 사용해 포션을 강화하는 버튼 컨트롤러
	/// </summary>
	public class UIPotionCraftingButton : TSUIPointerEventButton
	{
		public UIPotionCraftingGaugeGroup Group;
		public Image FillamountImage;
		public TextMeshProUGUI PriceText;

		/// <summary>
		/// Grows at twice deltaTime once over-pressed. Past 1 it sets the step by truncation, e.g.
		/// 2.7 gives a step of 2.
		/// </summary>
		private float IncreasePressTime;
		public bool OverPressed;
		private int _currencyPrice = 1;
		/// <summary>
		/// Total time held. Beyond 0.3 seconds it switches the button into repeated paying.
		/// </summary>
		private float _currentPressTime;

		// Property
		public VProfile ProfileInfo => GameApp.GetSelectedProfile();

		// Core Method - XBehaviour
		public override void AutoGetComponents()
		{
			FillamountImage = this.FindComponent<Image>("Currency/Fillamount Image");
			PriceText       = this.FindComponent<TextMeshProUGUI>("Currency/Price Text");
			Group           = this.FindFirstParentComponent<UIPotionCraftingGaugeGroup>();
		}

        /// <summary>
        /// 마우스가 들어오면 선택 슬롯 프레임을 생성합니다.
        /// </summary>
        public override void OnPointerEnter()
		{
			base.OnPointerEnter();
			SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithSalvage, transform, null);
		}

        /// <summary>
        /// 마우스가 나가면 선택 슬롯 프레임을 비활성화합니다.
        /// </summary>
        public override void OnPointerExit()
		{
			base.OnPointerExit();
			DespawnSelectSlotFrame();
		}

		/// <summary>
		/// 마우스를 클릭했을때
		/// </summary>
		public override void OnPointerDownClickLeft()
		{
			base.OnPointerDownClickLeft();
			if (!IsLocked)
			{
				Pressed(_currencyPrice);
			}
		}

		/// <summary>
		/// 누르고 있을때
		/// </summary>
		public override void OnPointerPressed()
		{
			base.OnPointerPressed();

			// Stops and locks once the potion can no longer be upgraded.
			if (!ProfileInfo.Potion.TryUpgradePotion())
			{
				Lock();
				return;
			}

			_currentPressTime += Time.deltaTime;
			if (_currentPressTime > 0.3f)
			{
				OverPressed = true;
			}

			if (OverPressed && !IsLocked)
			{
				if (ProfileInfo != null)
				{
					IncreasePressTime += Time.deltaTime * 2f;

					if (IncreasePressTime > 1f)
					{
						_currencyPrice = (int)IncreasePressTime;
					}
					Pressed(_currencyPrice);
				}
			}
		}

		private void Pressed(int value)
		{
			// Pays the full step when affordable. Overshoot below zero is refunded, e.g. price 2
			// with step 3 leaves -1, so one stone is added back before the upgrade.
			if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, value))
			{
				ProfileInfo.Currency.Use(CurrencyNames.MagicStone, value);

				ProfileInfo.Potion.UpgradePotion1Price -= value;
				if (ProfileInfo.Potion.UpgradePotion1Price <= 0)
				{
					if (ProfileInfo.Potion.UpgradePotion1Price < 0)
					{
						ProfileInfo.Currency.Add(CurrencyNames.MagicStone, -(ProfileInfo.Potion.UpgradePotion1Price));
					}
					UpgradePotion();
				}
			}
			else
			{
				// If the full step is too expensive, it falls back to paying a single stone. With
				// a step of 1 and no stones, nothing is paid.
				if (value > 1)
				{
					if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, 1))
					{
						ProfileInfo.Currency.Use(CurrencyNames.MagicStone, 1);

						ProfileInfo.Potion.UpgradePotion1Price -= 1;
						if (ProfileInfo.Potion.UpgradePotion1Price <= 0)
						{
							UpgradePotion();
						}
					}
				}
			}
			// Refresh sets the price white, and the red tint applied right after marks the price
			// while it is being paid.
			Refresh();
			Group.SetFillAmount();
			PriceText.SetTextColor(TSColors.Red);
		}

		private void UpgradePotion()
		{
			ProfileInfo.Potion.UpgradePotion1();
			AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Complete_Quest);
		}

        /// <summary>
        /// 클릭 이벤트를 호출합니다.
        /// </summary>
        public override void CallClickEvent()
		{
			// Restores first-press values, so the next hold starts again at a step of 1 with no
			// delay credit.
			PriceText.SetTextColor(TSColors.White);
			OverPressed				= false;
			_currentPressTime		= 0;
			_currencyPrice			= 1;
			IncreasePressTime		= 0;
		}

		public void Refresh()
        {
			// Used here only as a check that at least one stone is available: it unlocks the
			// button if so and locks it otherwise.
			if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, 1))
			{
				if (IsLocked)
				{
					Unlock();
				}
			}
			else
			{
				if (!IsLocked)
				{
					Lock();
				}
			}

			if (ProfileInfo != null)
			{
				PriceText.SetTextColor(TSColors.White);
				PriceText.SetText(ProfileInfo.Potion.UpgradePotion1Price.ToString());
			}
		}
	}
}
