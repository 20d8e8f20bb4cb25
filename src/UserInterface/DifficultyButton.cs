/*
 * Shows one difficulty option as locked, selected or normal, based on the selected profile. When
 * clicked, it asks the profile to switch to its difficulty and redraws the parent panel only if
 * the profile accepts the change.
 */
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	public class DifficultyButton : XBehaviour
	{
		public DifficultyLevels Difficulty;
		public UIWorldmapDifficulty Parent;
		public Button Button;

		public Sprite NormalSprite;
		public Sprite SelectedSprite;
		public Sprite LockSprite;

		private VProfile ProfileInfo => GameApp.GetSelectedProfile();

		public override void AutoGetComponents()
		{
			Parent = this.FindFirstParentComponent<UIWorldmapDifficulty>();
			Button = GetComponent<Button>();
		}

		protected override void OnStart()
		{
			base.OnStart();

			Button.onClick.AddListener(Decide);
		}

		public void Refresh(DifficultyLevels difficulty)
		{
			SetButtonSprite(difficulty);
		}

		/// <summary>
		/// Locking takes priority over selection. An option above the profile's MaxDifficulty shows
		/// LockSprite even if it equals the previewed difficulty; otherwise only the option
		/// matching the argument gets SelectedSprite.
		/// </summary>
		private void SetButtonSprite(DifficultyLevels difficulty)
		{
			if (ProfileInfo.MaxDifficulty < Difficulty) {
				Button.image.SetSprite(LockSprite);
			} else {
				if (Difficulty == difficulty) {
					Button.image.SetSprite(SelectedSprite);
				} else {
					Button.image.SetSprite(NormalSprite);
				}
			}

		}

		private void Decide()
		{
			// When TrySetDifficulty returns false, nothing is redrawn.
			if (ProfileInfo.TrySetDifficulty(Difficulty)) {
				Parent.Refresh(Difficulty);
			}
		}
	}
}
