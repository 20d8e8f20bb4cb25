/*
 * Checks whether the owner's target character is in the Grabbed condition, with Reverse flipping
 * the answer.
 */
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// 캐릭터가 잡혔는지 확인
	/// </summary>
	public class TSAIDecisionTargetIsGrabbed : AIDecision
	{
		public override bool Decide(out int index)
		{
			return base.Decide(out index) && CheckIfTargetIsGrabbed();
		}

		protected virtual bool CheckIfTargetIsGrabbed()
		{
			if (Owner.TargetCharacter != null)
			{
				if (Owner.TargetCharacter.ConditionState.CurrentState == CharacterConditions.Grabbed)
				{
					if (!Reverse)
					{
						return true;
					}
					return false;
				}
				else
				{
					if (!Reverse)
					{
						return false;
					}
					return true;
				}
			}
			// Without a target character the result is false, even when Reverse is set.
			return false;
		}
	}
}
