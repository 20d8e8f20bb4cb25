/*
 * Fills a rune detail panel whose look depends on whether the rune is owned. The icon sprite is
 * set on both the active and the deactivated image, and isContains picks which one is visible and
 * whether the unacquired label shows. An owned rune's name keeps the colour read from the prefab
 * in Awake, and an unowned one is gray. The description shows, on two lines, the rune's difficulty
 * and drop character, built from localized format strings and the rune record.
 */
using System.Text;
using ObmeRix.Data;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {
	public class UIRuneDetails : UIDetails {
		public Image RuneIcon;
		public Image DeactiveRuneIcon;
		public TextMeshProUGUI NameText;
		public TextMeshProUGUI UnacquiredText;
		public TextMeshProUGUI DescriptionText;

		private Color _nameDefaultColor;

		public override void AutoGetComponents() {
			RuneIcon = gameObject.FindComponent<Image>("Rect/First Line/Rune Icon");
			DeactiveRuneIcon = gameObject.FindComponent<Image>("Rect/First Line/Deactive Rune Icon");
			NameText = gameObject.FindComponent<TextMeshProUGUI>("Rect/First Line/Name Text");
			UnacquiredText = gameObject.FindComponent<TextMeshProUGUI>("Rect/First Line/Unacquired Text");
			DescriptionText = gameObject.FindComponent<TextMeshProUGUI>("Rect/Desc Text");
		}

		private void Awake() {
			// Captured before any Setup can recolour the name, so an owned rune can return to the
			// prefab colour after a gray one.
			_nameDefaultColor = NameText.color;
		}

		protected override void OnStart() {
			base.OnStart();
			DescriptionText?.SetTextColor(TSColors.Description);
		}

		public void Setup(RuneNames runeName, bool isContains) {
			SetRuneIcon(runeName, isContains);
			SetNameText(runeName);
			SetNameTextColor(isContains);
			SetDescription(runeName);
		}

		private void SetRuneIcon(RuneNames runeName, bool isContains) {
			string spriteName = runeName.GetSpriteName();
			RuneIcon.SetSprite(spriteName, false);
			DeactiveRuneIcon.SetSprite(spriteName, false);
			if (isContains) {
				RuneIcon.SetActive(true);
				DeactiveRuneIcon.SetActive(false);
				UnacquiredText.SetActive(false);
			} else {
				RuneIcon.SetActive(false);
				DeactiveRuneIcon.SetActive(true);
				UnacquiredText.SetActive(true);
			}
		}

		private void SetNameText(RuneNames runeName) {
			NameText.SetText(runeName.GetString());
		}

		private void SetNameTextColor(bool isContains) {
			if (isContains) {
				NameText.SetTextColor(_nameDefaultColor);
			} else {
				NameText.SetTextColor(TSColors.Gray);
			}
		}

		private void SetDescription(RuneNames runeName) {
			RuneData data = JsonDataManager.FindRuneDataClone(runeName);

			string string1 = JsonDataManager.FindStringClone("Drop_Rune_Difficulty_Format");
			string string2 = JsonDataManager.FindStringClone("Drop_Rune_Boss_Format");

			StringBuilder tagBuilder = new StringBuilder();
			// Each format takes one argument: the difficulty name for the first line and the drop
			// character's name for the second. AppendLine also leaves a trailing line break.
			tagBuilder.AppendLine(string.Format(string1, data.Difficulty.GetString()));
			tagBuilder.AppendLine(string.Format(string2, data.DropCharacter.GetString()));

			DescriptionText.SetText(tagBuilder.ToString());
		}
	}
}
