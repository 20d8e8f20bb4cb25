/*
 * Fills the potion info panel from the selected profile's equipped potion: level out of 10, icon,
 * name and current effect. If IsHigherPotion holds, the next-upgrade rows are hidden; otherwise
 * they show the next potion's effect. Setup does nothing without a profile.
 */
using TMPro;
using BeldeRen;
using ObmeRix.Data.Game;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIPotionCraftingInfo : XBehaviour
	{
		public TextMeshProUGUI LevelValueText;
		public Image PotionIcon;
		public UILocalizedText PotionNameText;
		public UILocalizedText CurrentPotionValueText;
		public UILocalizedText NextUpgradeText;
		public UILocalizedText NextPotionValueText;

		// Property
		public VProfile ProfileInfo => GameApp.GetSelectedProfile();

		public override void AutoGetComponents()
		{
			LevelValueText = this.FindComponent<TextMeshProUGUI>("Level Value Text");
			PotionIcon = this.FindComponent<Image>("Potion Icon");
			PotionNameText = this.FindComponent<UILocalizedText>("Potion Name Text");
			CurrentPotionValueText = this.FindComponent<UILocalizedText>("Current Potion Value Text");
			NextUpgradeText = this.FindComponent<UILocalizedText>("Next Upgrade Text");
			NextPotionValueText = this.FindComponent<UILocalizedText>("Next Potion Value Text");
		}

		public void Setup()
		{
			if (ProfileInfo != null)
            {
				SetLevelText();
				SetPotionIcon();
				SetPotionNameText();
				SetCurrentPotionValueText();

				if (PotionChecker.IsHigherPotion(ProfileInfo.Potion.Potion1Name))
                {
					HideNextPotion();
				}
                else
                {
					SetNextPotionValueText();
				}
			}
		}

		private void SetLevelText()
        {
			int level = ProfileInfo.Potion.GetLevel();
			// Levels below 10 are tinted with the Decrease color, e.g. a colored 7 followed by
			// /10. Level 10 or more is plain.
			if (level < 10)
			{
				string resultText = StringColorTypes.Decrease.ToColorValueString(level.ToString());

				LevelValueText.SetText(resultText + "/10");
			}
			else
			{
				LevelValueText.SetText(string.Format("{0}/10", level));
			}
		}

		private void SetPotionIcon()
        {
			string spriteName = TSSpriteEx.GetSpriteName(ProfileInfo.Potion.Potion1Name);

			PotionIcon.SetSprite(spriteName);
		}

		private void SetPotionNameText()
        {
			string text = StringGetter.GetString(ProfileInfo.Potion.Potion1Name);

			PotionNameText.SetText(text);
		}

		private void SetCurrentPotionValueText()
        {
			string text = StringGetter.GetEffectString(ProfileInfo.Potion.Potion1Name);

			CurrentPotionValueText.SetText(text);
		}

		private void SetNextPotionValueText()
        {
			// The rows are re-activated because an earlier Setup may have hidden them.
			NextUpgradeText.SetActive(true);
			NextPotionValueText.SetActive(true);

			// The next potion is the enum value one above the current one, so this relies on
			// upgrade steps being adjacent in PotionNames.
			PotionNames currentPotionName = (PotionNames)((int)ProfileInfo.Potion.Potion1Name + 1);
			string text = StringGetter.GetEffectString(currentPotionName);

			NextPotionValueText.SetText(text);
		}

		private void HideNextPotion()
        {
			NextUpgradeText.SetActive(false);
			NextPotionValueText.SetActive(false);
		}
	}
}
