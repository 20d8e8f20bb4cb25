/*
 * Passes only when the base sub-decisions pass and the parent dash is not cooling down.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	public class TSAIDecisionDashCooldown : AIDecision
	{
		public CharacterDash Dash;

		/// <summary>
		/// Does not call the base version, so only Dash is looked up here.
		/// </summary>
		public override void AutoGetComponents()
		{
			Dash = this.FindFirstParentComponent<CharacterDash>();
		}

		public override void AutoNaming()
		{
		}

		public override bool Decide(out int index)
		{
			return base.Decide(out index) && EvaluateCooldownTime();
		}

		protected virtual bool EvaluateCooldownTime()
		{
			if (Dash.IsCooldowning)
			{
				return false;
			}
			return true;
		}
	}
}
