/*
 * Shows details for a prayer entry. Setup fades the canvas group in, keeps the record and, if it
 * is valid, sets the synergy icon, name, a count badge and a stat description line. With isIngame
 * the badge is cleared and hidden and the stat value is shown as stored. Otherwise both use the
 * selected character's additional synergy count, with the value multiplied by it. Update toggles
 * the synergy details on a comparison press, and OnDespawn closes them. Most UI fields are
 * null-checked before use.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {
	public class UIPrayersDetails : UIDetails {
		public XCanvasGroup XCanvasGroup;

		public Image ItemIcon;
		public UILocalizedText NameText;
		public UILocalizedText CountText;
		public UILocalizedText[] DescTexts;

		public UIShortcutElement ShortcutElement;
		public UISynergyDetailsLayout SynergyDetailsLayout;

		private PrayersData _prayersData;

		public override void AutoGetComponents() {
			XCanvasGroup = GetComponent<XCanvasGroup>();
			ItemIcon = gameObject.FindComponent<Image>("Rect/Item Image/Image");
			NameText = gameObject.FindComponent<UILocalizedText>("Rect/Name Text");
			CountText = gameObject.FindComponent<UILocalizedText>("Rect/Item Image/Image/Count Text");
			DescTexts = gameObject.FindComponentsInChildren<UILocalizedText>("Rect/Description/Layout");
			ShortcutElement = GetComponentInChildren<UIShortcutElement>();
			SynergyDetailsLayout = GetComponentInChildren<UISynergyDetailsLayout>();
		}

		protected override void OnStart() {
			base.OnStart();
			if (DescTexts.IsValid()) {
				for (int i = 0; i < DescTexts.Length; i++) {
					DescTexts[i].SetTextColor(TSColors.Description);
				}
			}
		}

		public override void OnDespawn() {
			base.OnDespawn();
			DespawnSynergyDetails();
		}

		public void Update() {
			// 팝업들이 열려있을땐 UIPrayersDetails 이 열려있지 않기에 넘어가기
			if (XStaticBehaiour<UIManager>.Instance.PopupManager.IsOpenPopup) {
				return;
			}
			// Either reference can be absent from the prefab; without both there is nothing to
			// toggle.
			if (ShortcutElement == null || SynergyDetailsLayout == null) {
				return;
			}
			if (ShortcutElement.Name != ActionNames.Comparison) {
				return;
			}
			if (Singleton<TSInputManager>.Instance.ComparisonButton.CheckState(ButtonStates.ButtonDown)) {
				if (SynergyDetailsLayout.Showable) {
					DespawnSynergyDetails();
				} else {
					SpawnSynergyDetails();
				}
			}
		}

		public void Setup(PrayersData prayersData, bool isIngame = false) {
			XCanvasGroup.FadeIn(0.3f, 0.0f);
			_prayersData = prayersData;

			if (_prayersData.IsValid()) {
				SetItemIcon();
				SetNameText();
				SetCountText(isIngame);
				SetDescriptionText(isIngame);
			}
		}

		private void SetItemIcon() {
			if (ItemIcon != null) {
				string spriteName = _prayersData.Synergy.GetSpriteName();
				ItemIcon.SetSprite(spriteName, true);
			}
		}

		private void SetNameText() {
			if (NameText != null) {
				NameText.SetText(_prayersData.Name.GetString());
			}
		}

		private void SetCountText(bool isIngame) {
			if (CountText != null) {
				if (isIngame) {
					CountText.ResetText();
					CountText.SetActive(false);
				} else {
					// Outside the game the badge shows the selected character's extra count of
					// this synergy, e.g. a count of 3 gives "x3".
					int count = GameApp.GetSelectedCharacter().Relic.GetAdditionalSynergyCount(_prayersData.Synergy);
					CountText.SetText($"x{count}");
					CountText.SetActive(true);
				}
			}
		}

		private void SetDescriptionText(bool isIngame) {
			if (DescTexts.IsValid()) {
				// index counts the description lines filled so far; only the stat line can fill
				// one, so index ends at 0 or 1.
				int index = 0;
				// 캐릭터 스텟
				if (_prayersData.StatName != StatNames.None) {
					VCharacter targetCharacter = GameApp.GetSelectedCharacter();
					string desc;
					if (isIngame) {
						float statValue = _prayersData.StatValue;
						desc = StringGetter.GetItemOptionExpendString(_prayersData.StatName, statValue, 1, false);
					} else {
						// The stored value is scaled by the same count as the badge: a value of 5
						// with 3 extra synergies is shown as 15.
						int count = targetCharacter.Relic.GetAdditionalSynergyCount(_prayersData.Synergy);
						float statValue = _prayersData.StatValue * count;
						desc = StringGetter.GetItemOptionExpendString(_prayersData.StatName, statValue, 1, false);
					}
					desc = UIDetailsString.GetBaseStatString(desc);
					desc = desc.ReplaceSynergyName();
					DescTexts[index].SetText(desc);
					DescTexts[index].SetActive(true);
					++index;
				}
				// Desc Text
				for (int i = (DescTexts.Length - 1); i > (index - 1); i--) {
					DescTexts[i].SetActive(false);
				}
			}
		}

		private void SpawnSynergyDetails() {
			if (SynergyDetailsLayout != null) {
				SynergyDetailsLayout.Setup(_prayersData.Synergy);
			}
		}

		public void DespawnSynergyDetails() {
			if (SynergyDetailsLayout != null) {
				SynergyDetailsLayout.Despawn();
			}
		}
	}
}
