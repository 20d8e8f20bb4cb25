/*
 * Shows the details panel for one relic. Setup turns follow mode and the shortcut row off, fades
 * the canvas group in and loads the relic record. If the record is valid, it fills the grade
 * frame, icon, name, grade line, sub description, base stats, registered skills and synergy slots,
 * then optionally opens the state effect details. A deferred RefreshPoint then matches this rect's
 * height to the inner Rect and caps its y position. Every setter, Update and the detail layouts
 * read the shared _relicData, so Setup must run before them.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {
	public class UIIngameRelicDetails : UIDetails {
		public XCanvasGroup XCanvasGroup;

		public Image GradeBackground;
		public Image ItemIcon;

		public UILocalizedText NameText;
		public UILocalizedText GradeCategoryText;
		public UILocalizedText SubDescriptionText;

		public UICharacterRelicBaseStat[] BaseStats;
		public UICharacterRelicBaseSkill[] BaseSkills;
		public UIRelicItemDetailsSynergy[] Synergies;

		public Transform ShortcutTransform;
		public UIShortcutElement ShortcutElement;

		public UIStateEffectDetailsLayout StateEffectDetailsLayout;
		public UISynergyDetailsLayout SynergyDetailsLayout;
		public UIFollowObject FollowObject;

		private RelicData _relicData;
		/// <summary>
		/// Margin added to the inner Rect's height before it is taken from the screen height when
		/// capping the panel's y position.
		/// </summary>
		private float _canvasInOffset = 20.0f;

		public override void AutoGetComponents() {
			XCanvasGroup = GetComponentInChildren<XCanvasGroup>();
			GradeBackground = gameObject.FindComponent<Image>("Rect");
			ItemIcon = gameObject.FindComponent<Image>("Rect/Item Image/Image");
			NameText = gameObject.FindComponent<UILocalizedText>("Rect/Name Text");
			GradeCategoryText = gameObject.FindComponent<UILocalizedText>("Rect/Grade and SubCategorie Text");
			SubDescriptionText = gameObject.FindComponent<UILocalizedText>("Rect/SubDescription Text");
			BaseStats = GetComponentsInChildren<UICharacterRelicBaseStat>();
			BaseSkills = GetComponentsInChildren<UICharacterRelicBaseSkill>();
			Synergies = GetComponentsInChildren<UIRelicItemDetailsSynergy>();
			ShortcutTransform = gameObject.FindComponent<Transform>("Rect/#Shortcuts");
			ShortcutElement = GetComponentInChildren<UIShortcutElement>();
			StateEffectDetailsLayout = GetComponentInChildren<UIStateEffectDetailsLayout>();
			SynergyDetailsLayout = GetComponentInChildren<UISynergyDetailsLayout>();
			FollowObject = GetComponent<UIFollowObject>();
		}

		protected override void OnStart() {
			base.OnStart();
			SubDescriptionText?.SetTextColor(TSColors.SubDescription);
		}

		public void Update() {
			// SetPreview refreshes the shortcut with the comparison action and SetChangeShortcut
			// with the equip action, and this check decides which of those modes lets the
			// comparison button toggle the synergy details.
			if (ShortcutElement.Name == ActionNames.Comparison) {
				if (Singleton<TSInputManager>.Instance.ComparisonButton.CheckState(ButtonStates.ButtonDown)) {
					// A comparison press while the popup manager reports an open popup leaves the
					// synergy details as they are.
					if (XStaticBehaiour<UIManager>.Instance.PopupManager.IsOpenPopup) {
						return;
					}
					// Showable is read as the current state: details that are showing are
					// despawned, otherwise they are set up for this relic's name.
					if (SynergyDetailsLayout.Showable) {
						DespawnSynergyDetails();
					} else {
						SpawnSynergyDetails();
					}
				}
			}
		}

		public void Setup(RelicNames relicName, bool lockStateDetails = false) {
			// Both anchors are pinned to the parent's lower-left corner, so anchoredPosition3D is
			// measured from there, which RefreshInCanvasPosition relies on when it compares y
			// against a screen-height limit.
			if (rectTransform != null) {
				rectTransform.anchorMin = Vector2.zero;
				rectTransform.anchorMax = Vector2.zero;
			}

			// Follow mode and the shortcut row start off on every Setup; a later SetPreview or
			// SetChangeShortcut call turns them back on.
			DeactivateInagmeFollow();
			ShortcutTransform.gameObject.SetActive(false);
			XCanvasGroup.FadeInDelay(0.3f, 0.1f);

			SetExcelData(relicName);
			// An invalid record leaves every widget as the previous Setup left it and skips the
			// position refresh.
			if (TryValidData()) {
				SetGradeBackground();
				SetItemIcon();
				SetNameText();
				SetGradeCategoryText();
				SetDescriptionText();
				SetBaseStats();
				SetSynergy();
				// lockStateDetails lets a caller fill the panel without opening the state effect
				// layout.
				if (!lockStateDetails) {
					ShowStateEffectDetails();
				}
				// Size and position are recomputed through CoroutineNextFrame rather than right
				// away, after the texts and slots just set.
				CoroutineNextFrame(RefreshPoint);
			}
		}

		public void ActivateIngameFollow() {
			FollowObject.enabled = true;
		}

		public void DeactivateInagmeFollow() {
			FollowObject.enabled = false;
		}

		private void SetExcelData(RelicNames relicName) {
			_relicData = JsonDataManager.FindRelicDataClone(relicName);
		}

		private bool TryValidData() {
			if (_relicData.IsValid()) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// In-game preview mode: follow mode is enabled, and the shortcut shows the synergy view
		/// under the comparison action that Update listens for.
		/// </summary>
		public void SetPreview() {
			ActivateIngameFollow();
			ShortcutTransform.gameObject.SetActive(true);
			ShortcutElement.TextString = "ViewSynergy";
			ShortcutElement.Refresh(ActionNames.Comparison);
		}

		public void SetChangeShortcut() {
			ShortcutTransform.gameObject.SetActive(true);
			ShortcutElement.TextString = "Change";
			ShortcutElement.Refresh(ActionNames.Equip);
		}

		private void SetGradeBackground() {
			GradeBackground.SetSprite(_relicData.Grade.GetRelicItemSlotGradeName(), false);
		}

		private void SetItemIcon() {
			ItemIcon.SetSprite(_relicData.Name.GetSpriteName(), true);
		}

		private void SetNameText() {
			string nameString = $"{_relicData.Name.GetString().ToColorGradeString(_relicData.Grade)}";
			NameText.SetText(nameString);
		}

		private void SetGradeCategoryText() {
			string string1 = $"{_relicData.Grade.GetString()} {JsonDataManager.FindStringClone("Artifact")}";
			string string2 = string1.ToColorGradeString(_relicData.Grade);
			GradeCategoryText.SetText(string2);
		}

		private void SetDescriptionText() {
			string descriptionString = "";

			// FruitOfGrowth shows its sub description only when the selected character already has
			// one of the relic's non-None registered skills. Otherwise, or when no character is
			// selected, the text is empty.
			switch (_relicData.Name) {
				case RelicNames.FruitOfGrowth:
					VCharacter character = GameApp.GetSelectedCharacter();
					if (character != null) {
						for (int i = 0; i < _relicData.RegisterSkills.Length; i++) {
							SkillNames skillName = _relicData.RegisterSkills[i];
							if (skillName != SkillNames.None && character.Skill.Find(skillName) != null) {
								descriptionString = _relicData.Name.GetSubDescString();
							}
						}
					}
					break;
				case RelicNames.RootOfAvarice:
					EssenceNames essenceName = _relicData.Name.ToString().ConvertTo<EssenceNames>();
					EssenceHandler.GetRemainingKill(essenceName);
					descriptionString = _relicData.Name.GetSubDescString();
					break;
				default:
					descriptionString = _relicData.Name.GetSubDescString();
					break;
			}
			SubDescriptionText.SetText(descriptionString);
		}

		private void SetBaseStats() {
			// Every stat and skill slot is hidden first, so slots from a previous relic don't stay
			// visible when this relic's arrays are empty or invalid.
			Clear();
			if (_relicData.IsValid() == false) {
				return;
			}
			// 베이스 스텟
			if (_relicData.BaseStats.IsValidArray()) {
				// Slot i shows stat i with BaseStatValues[i]; e.g. 2 stats over 4 slots show slots
				// 0 and 1 and hide 2 and 3. Stats beyond the slot count are not shown.
				for (var i = 0; i < BaseStats.Length; ++i) {
					if (_relicData.BaseStats.Length > i) {
						BaseStats[i].SetActive(true);
						BaseStats[i].Refresh(_relicData.BaseStats[i], _relicData.BaseStatValues[i]);
					} else {
						BaseStats[i].SetActive(false);
					}
				}
			}
			// 특별 작용
			if (_relicData.RegisterSkills.IsValidArray()) {
				// Same pattern for registered skills: skill i fills slot i, extra slots are
				// hidden, and skills past the last slot are not shown.
				for (var i = 0; i < BaseSkills.Length; ++i) {
					if (_relicData.RegisterSkills.Length > i) {
						BaseSkills[i].SetActive(true);
						BaseSkills[i].Refresh(_relicData.RegisterSkills[i]);
					} else {
						BaseSkills[i].SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// There is no bound check here, so a relic with more synergies than Synergies slots
		/// throws; the slot of a None synergy is hidden.
		/// </summary>
		private void SetSynergy() {
			for (var i = 0; i < _relicData.Synergies.Length; ++i) {
				Synergies[i].SetActive(_relicData.Synergies[i] != RelicSynergyNames.None);
				Synergies[i].Refresh(_relicData.Synergies[i]);
			}
		}

		private void Clear() {
			for (var i = 0; i < BaseStats.Length; ++i) {
				BaseStats[i].SetActive(false);
			}
			for (var i = 0; i < BaseSkills.Length; ++i) {
				BaseSkills[i].SetActive(false);
			}
		}

		private void SpawnSynergyDetails() {
			SynergyDetailsLayout.Setup(_relicData.Name);
		}

		public void DespawnSynergyDetails() {
			SynergyDetailsLayout.Despawn();
		}

		public void ShowStateEffectDetails() {
			// The relic name is converted to a skill name with the same text, and the state effect
			// layout is set up only when the result is not None.
			SkillNames skillName = _relicData.Name.ToString().ConvertTo<SkillNames>();
			if (skillName != SkillNames.None) {
				StateEffectDetailsLayout.Setup(skillName);
			}
		}

		public override void CloseWithFailure() { // 팝업이 종료하기 전 콜백
			// Clears the state effect and synergy layouts that Setup and Update may have opened.
			HideStateEffectDetails();
			DespawnSynergyDetails();
			base.CloseWithFailure();
		}

		public void HideStateEffectDetails() {
			StateEffectDetailsLayout.Despawn();
		}

		//{ 높이 계산
		private void RefreshPoint() {
			RefreshParentSize();
			RefreshInCanvasPosition();
		}

		private void RefreshParentSize() {
			if (Rect != null) {
				rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, Rect.sizeDelta.y); // 튜블 팝업창 Width 넓혀지는 것을 방지
			}
		}

		private void RefreshInCanvasPosition() {
			// Highest allowed y is the difference between the screen height and the inner Rect
			// height plus the 20 offset. E.g. with a 1080 screen and a 400 high Rect it is 660, so
			// a panel at y 800 moves down to 660 while one at y 500 stays.
			float fixableHeight = TSValueEx.GetDifference(Screen.height, Rect.sizeDelta.y + _canvasInOffset);
			Vector3 pointPosition = anchoredPosition3D;
			if (pointPosition.y > fixableHeight) {
				pointPosition = pointPosition.ApplyY(fixableHeight);
			}
			anchoredPosition3D = pointPosition;
		}
		//}
	}
}
