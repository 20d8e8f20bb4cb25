using UnityEngine;

namespace ObmeRix.AI
{
	// 지정된 반복 횟수 동안 상태를 지속하는 결정을 나타냅니다.
	public class AIDecisionLoopCount : AIDecision
	{
		// true를 반환할 때까지의 반복 횟수
		[Tooltip(" true를 반환할 때까지의 반복 횟수")]
		public float Count = 1f;

		protected float _currentCount;

		public override void AutoNaming()
		{
		}

		public override bool Decide(out int index)
		{
			if (base.Decide(out index))
			{
				// _currentCount rises on every state entry, so with Count 1 this passes from the
				// second entry on. Exit resets the counter only after that point is reached.
				if (Count + 1f <= _currentCount)
				{
					return true;
				}
			}
			return false;
		}

		public override void OnEnterState()
		{
			base.OnEnterState();
			_currentCount += 1f;
		}

		public override void OnExitState()
		{
			base.OnExitState();
			if (Count + 1f <= _currentCount)
			{
				_currentCount = 0f;
			}
		}
	}
}
