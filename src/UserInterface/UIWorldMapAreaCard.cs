/*
 * An area info card on the world map. Setup fades the card in, fills in the name, background art
 * and description for the area, and shows the shortcut hint only for the selected profile's next
 * area. Clear hides the card by setting its alpha to zero, which leaves the element active.
 */
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	public class UIWorldMapAreaCard : XBehaviour
	{
		public XCanvasGroup CanvasGroup;
		public UILocalizedText NameText;

		public Image AreaBackground;
		public UILocalizedText DescriptionText;
		public UIShortcutElement UIShortcutElement;

		protected VProfile ProfileInfo => GameApp.GetSelectedProfile();

		public override void AutoGetComponents()
		{
			CanvasGroup = GetComponentInChildren<XCanvasGroup>();
			NameText = this.FindComponent<UILocalizedText>("Name Text");
			AreaBackground = this.FindComponent<Image>("Area Background");
			DescriptionText = this.FindComponent<UILocalizedText>("Description Text");
			UIShortcutElement = GetComponentInChildren<UIShortcutElement>();
		}

		public void Setup(AreaNames areaName)
		{
			CanvasGroup.FadeIn(0.3f, 0f);

			SetNameText(areaName);
			SetAreaBackground(areaName);
			SetDescription(areaName);
			RefreshShortcut(areaName);
		}

		private void SetNameText(AreaNames areaName)
		{
			NameText.SetText(StringGetter.GetString(areaName));
		}

		private void SetAreaBackground(AreaNames areaName)
		{
			AreaBackground.SetSprite(TSSpriteEx.GetSpriteBackgroundName(areaName));
		}

		private void SetDescription(AreaNames areaName)
		{
			DescriptionText.SetText(StringGetter.GetDescString(areaName));
		}

		public void Clear()
		{
			CanvasGroup.SetAlpha(0f);
		}

		private void RefreshShortcut(AreaNames areaName)
		{
			// Compares the area with the next area from the profile's stage progress. Any other
			// area hides the hint.
			if (areaName == ProfileInfo.Stage.GetNextAreaName()) {
				UIShortcutElement.SetActive(true);
			} else {
				UIShortcutElement.SetActive(false);
			}
		}
	}
}
