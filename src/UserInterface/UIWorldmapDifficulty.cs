/*
 * A difficulty picker panel. Open fades it in, sets IsOpened, locks popup cancel and runs Refresh,
 * which shows the difficulty name, either its unlock conditions or its description lines, the
 * option sprites and the marker for the profile's current difficulty. While open, LateUpdate moves
 * the toggle group with buttons or sticks, executes it on submit and closes on cancel; clicking
 * the input-block button also closes. Executing a toggle turns its index into a difficulty and
 * redraws only if the profile accepts it. Close fades out and calls ImmediateClose 0.3 s later,
 * which clears IsOpened and the cancel lock.
 */
using Rewired;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	public class UIWorldmapDifficulty : XBehaviour
	{
		public XCanvasGroup CanvasGroup;
		public UILocalizedText NameText;
		public UILocalizedText LockedText;
		public UILocalizedText[] DescTexts;
		public UIToggleGroup DifficultyToggleGroup;
		public DifficultyButton[] Buttons;
		public CurrentDifficultyButton[] CurrentButtons;
		public Button InputBlockButton;

		public bool IsOpened {
			get;
			private set;
		}

		protected VProfile ProfileInfo => GameApp.GetSelectedProfile();

		public override void AutoGetComponents()
		{
			CanvasGroup = GetComponentInChildren<XCanvasGroup>();
			NameText = this.FindComponent<UILocalizedText>("Rect/Name Text");
			LockedText = this.FindComponent<UILocalizedText>("Rect/Locked Text");
			DescTexts = this.FindComponentsInChildren<UILocalizedText>("Rect/#Description");
			InputBlockButton = this.FindComponent<Button>("Rect/InputBlock");
			Buttons = GetComponentsInChildren<DifficultyButton>();
			CurrentButtons = GetComponentsInChildren<CurrentDifficultyButton>();
			DifficultyToggleGroup = GetComponentInChildren<UIToggleGroup>();
		}

		void Awake()
		{
			DifficultyToggleGroup?.RegisterExecuteCallback(OnExecuteDifficultyToggle);
		}

		protected override void OnStart()
		{
			base.OnStart();

			InputBlockButton?.onClick.AddListener(Close);
		}

		public void Open(DifficultyLevels difficulty)
		{
			CanvasGroup.SetActive(true);
			CanvasGroup.FadeIn(0.3f, 0f);

			IsOpened = true;

			XStaticBehaiour<UIManager>.Instance.PopupManager.IsLockCancelPopup = true;

			Refresh(difficulty);
		}

		/// <summary>
		/// Seconds since the last stick-driven move. Navigation waits until this exceeds 0.15 s.
		/// </summary>
		private float _currentInputWaitTime = 0f;

		/// <summary>
		/// Input runs only while IsOpened is true; the world map popup skips its own input only while
		/// IsOpened is true.
		/// </summary>
		private void LateUpdate()
		{
			if (DifficultyToggleGroup != null && IsOpened) {
				if (_currentInputWaitTime > 0.15f) {
					Singleton<TSInputManager>.Instance.GetInputState();

					// Buttons move on ButtonDown without resetting the timer. A stick tilt beyond
					// 0.5 resets it, so a held stick steps once every 0.15 s.
					if (Singleton<TSInputManager>.Instance.UIMoveLeftButton.CheckState(ButtonStates.ButtonDown)) {
						DifficultyToggleGroup?.MovePrev();

					} else if (Singleton<TSInputManager>.Instance.PrimaryMovement.x < -0.5f) {
						DifficultyToggleGroup?.MovePrev();
						_currentInputWaitTime = 0f;

					} else if (Singleton<TSInputManager>.Instance.RightPadMovement.x < -0.5f) {
						DifficultyToggleGroup?.MovePrev();
						_currentInputWaitTime = 0f;
					}

					if (Singleton<TSInputManager>.Instance.UIMoveRightButton.CheckState(ButtonStates.ButtonDown)) {
						DifficultyToggleGroup?.MoveNext();

					} else if (Singleton<TSInputManager>.Instance.PrimaryMovement.x > 0.5f) {
						DifficultyToggleGroup?.MoveNext();
						_currentInputWaitTime = 0f;

					} else if (Singleton<TSInputManager>.Instance.RightPadMovement.x > 0.5f) {
						DifficultyToggleGroup?.MoveNext();
						_currentInputWaitTime = 0f;
					}
				}
				_currentInputWaitTime += Time.deltaTime;

				// Submit and cancel are checked outside the wait, so they respond even right after
				// a stick move.
				if (Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonDown)
					|| Singleton<TSInputManager>.Instance.UISubmit2Button.CheckState(ButtonStates.ButtonDown)) {
					DifficultyToggleGroup.Execute();
				}

				// Cancel acts on release. IsLockCancelPopup stays true until ImmediateClose runs
				// 0.3 s later.
				if (Singleton<TSInputManager>.Instance.UICancelButton.CheckState(ButtonStates.ButtonUp)) {
					Close();
				}
			}
		}

		/// <summary>
		/// IsOpened stays true during the 0.3 s fade, so input is still read in that window, and
		/// each extra Close call schedules another ImmediateClose.
		/// </summary>
		public void Close()
		{
			CanvasGroup.FadeOut(0.3f, 0f);
			CoroutineNextTimer(0.3f, ImmediateClose);
		}

		/// <summary>
		/// Hides the panel without a fade. The world map's Setup calls this directly.
		/// </summary>
		public void ImmediateClose()
		{
			CanvasGroup.SetActive(false);

			IsOpened = false;

			XStaticBehaiour<UIManager>.Instance.PopupManager.IsLockCancelPopup = false;
		}

		public void Refresh(DifficultyLevels difficulty)
		{
			SetNameText(difficulty);
			SetDescText(difficulty);
			RefreshButtons(difficulty);
			RefreshCurrentButton();
		}

		private void SetNameText(DifficultyLevels difficulty)
		{
			NameText.SetText(StringGetter.GetString(difficulty));
		}

		private void SetDescText(DifficultyLevels difficulty)
		{
			// A difficulty above MaxDifficulty shows the unlock conditions: the format string
			// receives the difficulty name as {0} and a character name as {1}, and every
			// description line is hidden. Otherwise line i shows the difficulty's i-th description
			// string, and an empty string hides that line.
			if (difficulty > ProfileInfo.MaxDifficulty) {
				string conditionsString = JsonDataManager.FindStringClone("Difficulty_Conditions");
				string characterName = StringGetter.GetString(CharacterNames.Rilmozog);
				string desc = string.Format(conditionsString, StringGetter.GetString(difficulty), characterName);
				LockedText.SetText(desc);

				for (int i = 0; i < DescTexts.Length; i++) {
					DescTexts[i].SetActive(false);
				}
			} else {
				LockedText.SetActive(false);

				for (int i = 0; i < DescTexts.Length; i++) {
					string text = StringGetter.GetDescString(difficulty, i);
					if (string.IsNullOrEmpty(text)) {
						DescTexts[i].SetActive(false);
					} else {
						DescTexts[i].SetText(text);
						DescTexts[i].SetActive(true);
					}
				}
			}
		}

		private void RefreshButtons(DifficultyLevels difficulty)
		{
			for (int i = 0; i < Buttons.Length; i++) {
				Buttons[i].Refresh(difficulty);
			}
		}

		/// <summary>
		/// Only markers whose Difficulty equals the profile's current difficulty stay active,
		/// whichever difficulty is being previewed.
		/// </summary>
		public void RefreshCurrentButton()
		{
			for (int i = 0; i < CurrentButtons.Length; i++) {
				if (CurrentButtons[i].Difficulty == ProfileInfo.Difficulty) {
					CurrentButtons[i].SetActive(true);
				} else {
					CurrentButtons[i].SetActive(false);
				}
			}
		}

		private void OnExecuteDifficultyToggle(UIToggle toggle)
		{
			Log.Info("토글({0})을 선택합니다.", toggle.GetHierarchyName());
			// The toggle index counts from zero, while the level is index + 1. For example, index
			// 0 gives the level with value 1 and index 2 gives value 3.
			DifficultyLevels newLevel = ((toggle.Index + 1).ToEnum<DifficultyLevels>());
			// A rejected change leaves the panel as it was.
			if (ProfileInfo.TrySetDifficulty(newLevel)) {
				Refresh(newLevel);
			}
		}
	}
}
