/*
 * Passes only when the owner has a target character whose current condition is neither Dead nor
 * Grabbed. A missing target fails the check, and so do those two conditions; any other current
 * condition lets it pass.
 */
namespace ObmeRix.AI
{
	/// <summary>
	/// DEAD 혹은 Grabbed 상태여부를 확인하는 AI 결정 클래스.
	/// </summary>
	public class AIDecisionTargetIsAlive : AIDecision
	{
		public override void AutoNaming()
		{
		}

		public override bool Decide(out int index)
		{
			return base.Decide(out index) && CheckIfTargetIsAlive();
		}

		protected virtual bool CheckIfTargetIsAlive()
		{
			if (Owner.TargetCharacter != null)
			{
				TSCharacter targetCharacter = Owner.TargetCharacter;
				CharacterConditions conditions = targetCharacter.ConditionState.CurrentState;

				if (conditions == CharacterConditions.Dead
					|| conditions == CharacterConditions.Grabbed)
				{
					return false;
				}

				return true;
			}
			return false;
		}
	}
}
