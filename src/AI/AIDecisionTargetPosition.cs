/*
 * Passes only when TargetToForward is set and the target lies behind the owner along x, meaning
 * left of an owner that faces right, or right of one that faces left.
 */
namespace ObmeRix.AI
{
	/// <summary>
	/// 타겟의 위치를 평가하는 AI 결정 클래스.
	/// 대상이 캐릭터의 뒤쪽에 있는지 여부를 확인합니다.
	/// </summary>
	public class AIDecisionTargetPosition : AIDecision
	{
		public bool TargetToForward;

		public float WaitDuration;

		public override void AutoNaming()
		{
		}

		public override bool Decide(out int index)
		{
			return base.Decide(out index) && CheckIfTargetPosition();
		}

		protected virtual bool CheckIfTargetPosition()
		{
			if (Owner.TargetCharacter != null && TargetToForward)
			{
				if (Owner.IsFacingRight)
				{
					// For example, an owner at x 5 facing right passes with a target at x 3, but
					// fails with a target at x 5.
					if (Owner.position.x > Owner.TargetCharacter.position.x)
					{
						return true;
					}
				}
				else
				{
					if (Owner.position.x < Owner.TargetCharacter.position.x)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
