/*
 * A confirmation popup for buying an extra storage tab with magic stones. Open shows the price in
 * white with the button unlocked when TryUse reports the selected profile can pay Price, and in
 * red with the button locked when it cannot. Confirm repeats that check before it unlocks a tab,
 * spends Price and closes the first window popup. With a joystick, opening registers and selects
 * the button at 3000, and closing selects 2000.
 */
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIStorageExtensionsConfirmPopup : UIPopup
	{
		/// <summary>
		/// The profile is fetched on every access, so it follows whichever profile is currently
		/// selected.
		/// </summary>
		private VProfile ProfileInfo => GameApp.GetSelectedProfile();

		public UILocalizedText CurrencyPriceText;
		public TSUIPointerEventButton Button;
		public int Price = 500;

		public override void AutoGetComponents()
		{
			CurrencyPriceText = this.FindComponent<UILocalizedText>("Rect/Price Text");
			Button = GetComponentInChildren<TSUIPointerEventButton>();
		}

		protected override void Awake()
		{
			base.Awake();

			Button.RegisterClickEvent(Confirm);
		}

		public override void Open()
		{
			base.Open();

			SetCountText();

			if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
			{
				UIManager.Instance.PopupManager.SelectController.RefreshActivatePointerEvent(Button);
				UIManager.Instance.PopupManager.SelectController.Select(3000);
			}
		}

		public override void OnClose(bool result)
		{
			base.OnClose(result);

			if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
			{
				UIManager.Instance.PopupManager.SelectController.Select(2000);
			}
		}

		private void SetCountText()
		{
			CurrencyPriceText.SetText(Price.ToString());

			if (TryConfirm())
			{
				TSUITextEx.SetTextColor(CurrencyPriceText.TextPro, TSColors.White);
				Button.Unlock();
			}
			else
			{
				TSUITextEx.SetTextColor(CurrencyPriceText.TextPro, TSColors.Red);
				Button.Lock();
			}
		}

		private void Confirm()
		{
			if (TryConfirm())
			{
				// The tab is unlocked before the currency is spent, and only when the repeated
				// TryUse check succeeds.
				ProfileInfo.Storage.UnlockTab();
				ProfileInfo.Currency.Use(CurrencyNames.MagicStone, Price);
				UIManager.Instance.PopupManager.DespawnWindowFirstPopup();
			}
		}

		private bool TryConfirm()
		{
			return ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, Price);
		}
	}
}
