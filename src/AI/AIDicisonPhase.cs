/*
 * Passes when the owner is a boss and either its current phase equals Phase or, with
 * IsContainNextPhase set, its phase component's ContainPhase accepts Phase. A Phase of None or an
 * owner that is not a boss always fails.
 */
using UnityEngine;

namespace ObmeRix.AI
{
	public class AIDicisonPhase : AIDecision
	{
		public BossPhaseStates Phase;

		/// <summary>
		/// 다음 페이즈에서도 나올지에 대한 여부를 결정합니다.
		/// </summary>
		[Tooltip("다음 페이즈에서도 나올지에 대한 여부를 결정합니다.")]
		public bool IsContainNextPhase;

		public override void AutoNaming()
		{
		}

		public override bool Decide(out int index)
		{
			return base.Decide(out index) && CheckOwnerPhase();
		}

		private bool CheckOwnerPhase()
		{
			if (Phase == BossPhaseStates.None)
			{
				return false;
			}

			BossCharacter boss = Owner as BossCharacter;
			if (boss != null)
			{
				if (IsContainNextPhase)
				{
					if (boss.Phase.ContainPhase(Phase))
					{
						return true;
					}
				}
				else
				{
					if (boss.Phase.CurrentPhaseState == Phase)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
