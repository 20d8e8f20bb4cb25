using BeldeRen;
using UnityEngine;
using UnityEngine.Serialization;

namespace ObmeRix.AI
{
	/// <summary>
	/// Passes once time in the state reaches a duration drawn on entry. On a boss, the current
	/// phase can lengthen that duration.
	/// </summary>
	public class AIDecisionTimeInState : AIDecision
	{
		/// <summary>
		/// 페이즈 2에서 추가되는 지속 시간입니다. (단위는 초 입니다.)
		/// </summary>
		public float Phase2AddTime;

		/// <summary>
		/// 페이즈 3에서 추가되는 지속 시간입니다. (단위는 초 입니다.)
		/// </summary>
		public float Phase3AddTime;

		/// <summary>
		/// 대시를 종료한 후에 시간을 흘러가게 할지 여부
		/// </summary>
		[Tooltip("대시를 종료한 후에 시간을 흘러가게 할지 여부")]
		public bool EndDashAfterState;

		/// <summary>
		/// 대기 중에 캐릭터의 전면이 타겟을 향할지 여부
		/// </summary>
		public bool UseFaceWhileWaiting;

		/// <summary>
		/// 대기 중에 캐릭터가 타겟의 방향으로 움직일지 여부
		/// </summary>
		public bool UseTurnWhileWaiting;

		public float AfterTimeMin = 2f;
		public float AfterTimeMax = 2f;

		private float _randomTime;


		public override void AutoNaming()
		{
		}

		public override bool Decide(out int index)
		{
			if (base.Decide(out index))
			{
				if (EndDashAfterState)
				{
					if (Owner.CharacterAnimator.IsDashing)
					{
						// While the owner dashes, the brain's timer is held at zero, so the wait
						// counts only from the end of the dash.
						Brain.TimeInThisState = 0f;
						return false;
					}
				}

				// Facing takes precedence, and turning is used only when facing is off.
				if (UseFaceWhileWaiting)
				{
					FaceToTarget();
				}
				else if (UseTurnWhileWaiting)
				{
					TurnToTarget();
				}

				if (EvaluateTime())
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 캐릭터가 대상을 향해 얼굴을 향하게 합니다. 캐릭터의 전면 모델이 타겟의 위치를 바라보게 됩니다.
		/// </summary>
		private void FaceToTarget()
		{
			Owner.FaceToTarget();
		}

		/// <summary>
		/// 캐릭터의 전방 방향을 대상에게 돌립니다.
		/// </summary>
		private void TurnToTarget()
		{
			if (Owner.Target != null)
			{
				// 타겟이 우측에 있을 경우
				if (Owner.position.x < Owner.Target.position.x)
				{
					// The turn animation plays only when facing away from the target. Equal x
					// positions play nothing.
					if (!Owner.IsFacingRight)
					{
						// 캐릭터의 전방을 우측으로 방향을 수정해줍니다.
						Owner.CharacterAnimator.PlayTurnAnimation();
					}
				}
				// 타겟이 좌측에 있을 경우
				else if (Owner.position.x > Owner.Target.position.x)
				{
					if (Owner.IsFacingRight)
					{
						// 캐릭터의 전방을 좌측으로 방향을 수정해줍니다.
						Owner.CharacterAnimator.PlayTurnAnimation();
					}
				}
			}
		}

		protected virtual bool EvaluateTime()
		{
			if (Brain != null)
			{
				if (Brain.TimeInThisState >= _randomTime)
				{
					return true;
				}
			}
			return false;
		}

		public override void Initialization()
		{
			base.Initialization();
			RandomizeTime();
		}

		public override void OnEnterState()
		{
			base.OnEnterState();
			// The duration is redrawn on every entry, so each visit waits a different time.
			RandomizeTime();
		}

		protected virtual void RandomizeTime()
		{
			// Phase extras apply only to a boss with a Phase component. Phases other than 2 and 3
			// fall through to the base range. With Min 2, Max 3 and Phase2AddTime 1, phase 2 waits
			// 3 to 4 seconds.
			if (TryAddTimeToPhase())
			{
				switch (GetBossPhase())
				{
					case BossPhaseStates.None:
						break;
					case BossPhaseStates.Phase2:
						_randomTime = TSRandomEx.Range(AfterTimeMin + Phase2AddTime, AfterTimeMax + Phase2AddTime);
						return;
					case BossPhaseStates.Phase3:
						_randomTime = TSRandomEx.Range(AfterTimeMin + Phase3AddTime, AfterTimeMax + Phase3AddTime);
						return;
				}
			}

			_randomTime = TSRandomEx.Range(AfterTimeMin, AfterTimeMax);
		}

		private bool TryAddTimeToPhase()
		{
			if (Phase2AddTime > 0f || Phase3AddTime > 0f)
			{
				if (Owner != null)
				{
					BossCharacter boss = Owner as BossCharacter;
					if (boss != null)
					{
						if (boss.Phase != null)
						{
							return true;
						}

						// Extra phase time is set, but the boss has no Phase, so the base range is
						// used.
						Log.Warning("{0} - 추가 페이즈 시간이 설정되었지만, 오너가 BossCharacterPhase 클래스를 가지고 있지 않습니다.", this.name);
						return false;
					}
				}
			}

			return false;
		}

		private BossPhaseStates GetBossPhase()
		{
			if (Owner != null)
			{
				BossCharacter boss = Owner as BossCharacter;
				if (boss != null &&
					boss.Phase != null)
				{
					return boss.Phase.CurrentPhaseState;
				}
			}

			return BossPhaseStates.None;
		}
	}
}
