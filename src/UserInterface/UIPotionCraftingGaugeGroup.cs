/*
 * Shows upgrade progress for the equipped potion. The upgrade rate is mapped into position ranges
 * to slide the line fill and the potion image along y, and a text shows paid over needed. Each
 * frame, Update forwards a held button to its OnPointerPressed, which is what drives repeated
 * paying. Refresh updates the button first, then the gauge.
 */
using TMPro;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using UnityEngine.UI;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIPotionCraftingGaugeGroup : XBehaviour
	{
		// Public - Field
		public UIPotionCraftingButton GagugeButton;
		public Image LineFillAmount;
		public TSUIAnimationImage PotionAnimtion;
		public TextMeshProUGUI UpgradePriceValue;

		// Property
		public VProfile ProfileInfo => GameApp.GetSelectedProfile();

		public override void AutoGetComponents()
		{
			GagugeButton			= GetComponentInChildren<UIPotionCraftingButton>();
			LineFillAmount			= this.FindComponent<Image>("LineGauge/Mask/Fill Image");
			PotionAnimtion			= GetComponentInChildren<TSUIAnimationImage>();
			UpgradePriceValue		= this.FindComponent<TextMeshProUGUI>("Upgrade Price Value");
		}

		public override void AutoSetting()
		{
            GagugeButton.SelectIndex = 2000;
		}

        private void Update()
		{
			// Held presses are driven from here, one OnPointerPressed call per frame while
			// Clickable reports the button as pressed.
			if (GagugeButton.Clickable.ButtonPressed)
			{
				GagugeButton.OnPointerPressed();
			}
		}

		public void Refresh()
        {
			GagugeButton.Refresh();
			SetFillAmount();
		}

        public void SetFillAmount()
        {
            if (ProfileInfo != null)
            {
				if (ProfileInfo.Potion.TryUpgradePotion())
                {
					float normalValue = ProfileInfo.Potion.GetUpgradeRate();

					// 라인 업그레이드
					double result = TSMathEx.DeNormalize(normalValue, -483, -9);
					LineFillAmount.SetAnchoredPosition3D(new Vector2(LineFillAmount.GetAnchoredPosition3D().x, (float)result));

					// PotionAnimtion
					double result1 = TSMathEx.DeNormalize(normalValue, 6, 477);
					PotionAnimtion.AnchoredPosition3D = new Vector2(PotionAnimtion.AnchoredPosition3D.x, (float)result1);

					RefreshUpgradeFillamount(normalValue);

				}
				else
				{
					// When no further upgrade is possible, the text is drawn as full.
					RefreshUpgradeFillamount(1);
				}
			}
            else
            {
				// A missing profile passes 0, but RefreshUpgradeFillamount then blanks the text
				// anyway.
				RefreshUpgradeFillamount(0);
			}
        }

		private void RefreshUpgradeFillamount(float currentValue)
        {
			if (ProfileInfo == null)
			{
				UpgradePriceValue.SetText(string.Empty);
				return;
			}

			var potionData = JsonDataManager.FindPotionDataClone(ProfileInfo.Potion.Potion1Name);

			// The paid amount is the rate mapped into 0..NextUpgradePrice and then rounded. A
			// result of 0.6 shows as 1 but stays uncolored, because the color test uses the
			// unrounded value.
			double result = TSMathEx.DeNormalize(currentValue, 0, potionData.NextUpgradePrice);

			string resultText = Mathf.RoundToInt((float)result).ToString();
			if (result >= 1)
			{
				resultText = StringColorTypes.Increase.ToColorValueString(resultText);
			}

			UpgradePriceValue.SetText(string.Format("{0}/{1}", resultText, potionData.NextUpgradePrice));
		}
	}
}
