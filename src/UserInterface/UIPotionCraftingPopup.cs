/*
 * NPC popup for potion crafting. Open sets up the info panel and refreshes the gauge. An equip
 * event re-runs the info setup, and a currency event refreshes the gauge and button. Each
 * registered event is unregistered with the same handler.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIPotionCraftingPopup : UINPCPopup
	{
        public UIPotionCraftingInfo PotionInfo;
		public UIPotionCraftingGaugeGroup GaugeGruop;

		// Controll Method

		public override void AutoGetComponents()
		{
			PotionInfo = GetComponentInChildren<UIPotionCraftingInfo>();
			GaugeGruop = GetComponentInChildren<UIPotionCraftingGaugeGroup>();
		}

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();

			GlobalEvent<PotionNames>.Register(GlobalEventType.POTION_EQUIPED, Refresh);
			GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_ERANED, Refresh);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();

			GlobalEvent<PotionNames>.Unregister(GlobalEventType.POTION_EQUIPED, Refresh);
			GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_ERANED, Refresh);
		}

		public override void Open()
		{
			base.Open();
			PotionInfo.Setup();
			GaugeGruop.Refresh();
		}

		/// <summary>
		/// The two Refresh overloads are told apart by parameter type, so each event reaches its
		/// own one. This one ignores the potion name and rebuilds the info panel.
		/// </summary>
		public void Refresh(PotionNames potioName)
        {
			PotionInfo.Setup();
		}


		/// <summary>
		/// Any currency event refreshes the button lock and the gauge, whatever the currency name.
		/// </summary>
		public void Refresh(CurrencyNames currencyName)
		{
			GaugeGruop.Refresh();
		}
	}
}
