/*
 * A pooled notice announcing a dropped item. Setup loads the item record and, if it is valid, sets
 * the grade frame and icon, then a formatted description whose item name is tinted by grade. It
 * then calls the fader's FadeOut. Offset is captured in the editor from the rect's anchored
 * position and restored on every spawn, so a reused instance starts at the same place.
 */
using Lean.Pool;
using ObmeRix.Data;
using ObmeRix.Resource;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {
	public class UIItemDesignNotice : XBehaviour, IPoolable {
		public Vector3 Offset;

		public Image Background;
		public Image GradeFrameIcon;
		public Image ItemIcon;
		public TextMeshProUGUI DescriptionText;

		private GradeNames _grade;
		public UICanvasGroupFader CanvasGroupFader;

		public override void AutoGetComponents() {
			Background = gameObject.FindComponent<Image>("Rect/Background");
			GradeFrameIcon = gameObject.FindComponent<Image>("Rect/Grade Frame Icon");
			ItemIcon = gameObject.FindComponent<Image>("Rect/Item Icon");
			DescriptionText = gameObject.FindComponent<TextMeshProUGUI>("Rect/Description Text");
			CanvasGroupFader = GetComponent<UICanvasGroupFader>();
		}

		public void OnValidate() {
			Offset = rectTransform.anchoredPosition3D;
		}

		public void Setup(ItemNames itemName) {
			ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
			if (itemData.IsValid()) {
				// SetGradeFrame must run before SetDescriptionText because it sets _grade, which
				// the name colour reads.
				SetGradeFrame(itemData);
				SetItemIcon(itemName);
				SetDescriptionText(itemName);
				CanvasGroupFader.FadeOut();
			}
		}

		/// <summary>
		/// Takes the item's first grade, which the name colour then uses too.
		/// </summary>
		private void SetGradeFrame(ItemData itemData) {
			_grade = itemData.Grades[0];
			GradeFrameIcon.SetSprite(_grade.GetGradeDesignFrameName(), false);
		}

		private void SetItemIcon(ItemNames itemName) {
			ItemIcon.SetSprite(itemName.GetSpriteName(), true);
		}

		private void SetDescriptionText(ItemNames itemName) {
			string itemNameString = itemName.GetString().ToColorGradeString(_grade);
			// The localized "DropItemDesign" string serves as the format, with the coloured name
			// as its single argument.
			string resultString = string.Format(JsonDataManager.FindStringClone("DropItemDesign"), itemNameString);

			DescriptionText.SetText(resultString);
		}

		public void Despawn() {
			// Hands the object to ResourcesManager.Despawn; OnSpawn resets its position when the
			// instance is spawned again.
			ResourcesManager.Despawn(gameObject);
		}

		public void OnSpawn() {
			rectTransform.anchoredPosition3D = Offset;
		}

		public void OnDespawn() { }
	}
}
