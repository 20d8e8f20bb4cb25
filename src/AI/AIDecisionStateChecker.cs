/*
 * Adds three optional vetoes to the base decision: the owner's IsDamaging animator flag, a target
 * standing at its ground position, and a target whose Grounded animator flag is false.
 */
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// Owner의 애니메이션 상태 및 타겟 캐릭터의 애니메이션 상태를 체크하여, 상태를 반환하는 AI 결정 클래스.
	/// </summary>
	public class AIDecisionStateChecker : AIDecision
	{
		public bool IsDamageDecide = true;
		public bool IsTargetOverJump = true;
		public bool IsTargetOnGrounded;

		public override void AutoNaming()
		{
		}

		public override bool Decide(out int index)
		{
			return base.Decide(out index) && CheckCharacterState();
		}

		public bool CheckCharacterState()
		{
			if (!IsDamageDecide)
			{
				if (Owner.Animator.GetBool("IsDamaging"))
				{
					return false;
				}
			}

			if (!IsTargetOverJump)
			{
				if (Owner.TargetCharacter != null)
				{
					// Equal ground and current positions count as the target not being in the air,
					// so with IsTargetOverJump off only a target above its ground point passes.
					if (Owner.TargetCharacter.GroundPosition == Owner.TargetCharacter.position)
					{
						return false;
					}
				}
			}

			if (IsTargetOnGrounded)
			{
				if (Owner.TargetCharacter != null)
				{
					if (!Owner.TargetCharacter.Animator.GetBool("Grounded"))
					{
						return false;
					}
				}
			}

			return true;
		}
	}
}
