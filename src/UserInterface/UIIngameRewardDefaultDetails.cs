/*
 * Fills a simple name-and-description panel for an item, potion, currency amount or rune. Items,
 * currencies and runes fade the canvas group in after WaitShowTime; potions call Show instead and
 * use one shared localized description.
 */
using ObmeRix.Data;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {
	public class UIIngameRewardDefaultDetails : UIDetails {
		public TextMeshProUGUI NameText;
		public TextMeshProUGUI DescriptionText;
		public XCanvasGroup XCanvasGroup;

		public override void AutoGetComponents() {
			XCanvasGroup = GetComponent<XCanvasGroup>();
			NameText = gameObject.FindComponent<TextMeshProUGUI>("Rect/Name Text");
			DescriptionText = gameObject.FindComponent<TextMeshProUGUI>("Rect/Description Text");
		}

		protected override void OnStart() {
			base.OnStart();
			DescriptionText?.SetTextColor(TSColors.Description);
		}

		public void SetupItem(ItemNames itemName) {
			XCanvasGroup.FadeIn(WaitShowTime, 0.0f);
			NameText.SetText(itemName.GetString());
			DescriptionText.SetText(itemName.GetDescString());
		}

		public void SetupPotion(PotionNames potionName) {
			Show();
			NameText.SetText(potionName.GetString());
			DescriptionText.SetText(JsonDataManager.FindStringClone("Item_Description_Potion"));
		}

		public void SetupCurrency(CurrencyNames currencyName, int value) {
			XCanvasGroup.FadeIn(WaitShowTime, 0.0f);
			// The amount is passed only to the name lookup, not to the description.
			NameText.SetText(currencyName.GetString(value));
			DescriptionText.SetText(currencyName.GetDescString());
		}

		public void SetupRune(RuneNames runeName) {
			XCanvasGroup.FadeIn(WaitShowTime, 0.0f);

			RuneData data = JsonDataManager.FindRuneDataClone(runeName);
			// The name is prefixed with the rune's index and a dot, e.g. index 3 gives "3." before
			// the name. An invalid record leaves the previous name text in place.
			if (data.IsValid()) {
				string nameString = $"{data.Index}.{runeName.GetString()}";
				NameText.SetText(nameString);
			}

			DescriptionText.SetText(StringGetter.GetDescString(runeName));
		}
	}
}
