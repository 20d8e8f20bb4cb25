/*
 * The world-map popup. On open it clears its selection, tells the popup manager that moving-input
 * UI is active, registers its pointer events, and one frame later selects the profile's next stage
 * area. Each frame it gives way to the difficulty panel while that panel is open, confirms the
 * selected area when submit is released, and opens the difficulty panel from its own button.
 * Closing despawns the right popup, clears the manager's flags and center popup, and deselects
 * every area point.
 */
using Lean.Pool;
using Rewired;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	public class UIWorldMapPopup : UIPopup
	{
		public UIWorldContents Contents;
		public UIWorldMapAreaCard AreaCard;
		public UIWorldmapDifficulty Difficulty;

		public AreaNames SelectAreaName {
			get;
			set;
		}

		public bool IsMovingPlayer {
			get;
			set;
		}

		private VProfile ProfileInfo => GameApp.GetSelectedProfile();

		public override void AutoGetComponents()
		{
			AreaCard = GetComponentInChildren<UIWorldMapAreaCard>();
			Contents = GetComponentInChildren<UIWorldContents>();
			Difficulty = GetComponentInChildren<UIWorldmapDifficulty>();
			PointerEvents = GetComponentsInChildren<TSUIPointerEvent>();
		}

		public override void Open()
		{
			base.Open();

			IsMovingPlayer = false;
			SelectAreaName = AreaNames.None;

			XStaticBehaiour<UIManager>.Instance.PopupManager.IsMovingInputUI = true;
			XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RegisterActivatePointerEvents(PointerEvents);
			CoroutineNextFrame(OpenSelect);
		}

		private void OpenSelect()
		{
			if (ProfileInfo != null) {
				StageAsset stage = ScriptableDataManager.FindStage(ProfileInfo.Stage.GetNextStageName());
				if (DataValidator.IsValid(stage)) {
					// With a joystick, the next area is highlighted through its pad index and its
					// card is shown, so a later submit release confirms it. With any other
					// controller, the area's click event fires straight away.
					if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick) {
						int selectIndex = Contents.GetPadIndex(stage.Data.Area);
						XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(selectIndex);
						AreaCard.Setup(stage.Data.Area);
						SelectAreaName = stage.Data.Area;
					} else {
						Contents.WayPointButtonGroup.ClickEvent(stage.Data.Area);
					}
				}
			}
		}

		public override void LogicUpdate()
		{
			// Returning before base.LogicUpdate keeps this popup, including its base handling,
			// from also acting on input meant for the open difficulty panel.
			if (Difficulty.IsOpened) {
				return;
			}

			base.LogicUpdate();

			if (Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonUp)) {
				if (SelectAreaName != AreaNames.None) {
					Contents.WayPointButtonGroup.ClickEvent(SelectAreaName);
				}
			}

			if (Singleton<TSInputManager>.Instance.WorldDifficultyButton.CheckState(ButtonStates.ButtonUp)) {
				// The difficulty button works only while the panel is active. Setup(false)
				// deactivates the panel.
				if (Difficulty.ActiveSelf) {
					Difficulty.Open(ProfileInfo.Difficulty);
				}
			}
		}

		public override void OnClose(bool result)
		{
			XStaticBehaiour<UIManager>.Instance.PopupManager.DespawnRightPopup();
			XStaticBehaiour<UIManager>.Instance.PopupManager.IsMovingInputUI = false;
			XStaticBehaiour<UIManager>.Instance.PopupManager.CenterPopup = null;

			ClearContents();

			base.OnClose(result);
		}

		private void ClearContents()
		{
			if (Contents != null) {
				Contents.Clear();
			}
		}

		public void Setup(bool isActiveDifficulty)
		{
			AreaCard.Clear();

			if (Difficulty != null) {
				// True marks the current-difficulty button and closes the panel at once without a
				// fade; false hides the panel completely.
				if (isActiveDifficulty) {
					Difficulty.RefreshCurrentButton();
					Difficulty.ImmediateClose();
				} else {
					Difficulty.SetActive(false);
				}
			}

			Contents.Setup();
		}
	}
}
