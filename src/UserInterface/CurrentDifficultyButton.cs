/*
 * A button inside the difficulty panel that, when clicked, reopens its parent panel set to this
 * button's own Difficulty; the click listener is attached in OnStart.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	public class CurrentDifficultyButton : XBehaviour
	{
		public DifficultyLevels Difficulty;
		public UIWorldmapDifficulty Parent;
		public Button Button;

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

		private void Decide()
		{
			Parent.Open(Difficulty);
		}
	}
}
