using DG.Tweening;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// Steers the parent TSCharacterFly toward a point around the target that is refreshed every
	/// IntervalTimeToSetTarget seconds.
	/// </summary>
	public class AIActionFlyGhostTowardsTarget : AIAction
	{
		public Vector3 Offset;
		public Vector2 OffsetArea;
		public float MinimumDistanceX = 1f;
		public float MinimumDistanceY = 1f;
		/// <summary>
		/// 타겟을 추적하는 시간 간격
		/// </summary>
		public float IntervalTimeToSetTarget;

		/// <summary>
		/// 일시 정지하는 동안 유령 이동 범위
		/// </summary>
		public float GhostMoveDistanceY;

		/// <summary>
		/// 유령이 이동하는 시간 지속시간(초)
		/// </summary>
		public float GhostMoveDuration;

		public float SpeedMultiplier = 1f;

		/// <summary>
		/// 타겟
		/// </summary>
		public Transform Target;

		private TSCharacterFly _characterFly;
		private Vector3 _targetPosition;

		private float _distanceToTarget;
		private float _elapsedTime;
		private float _defaultSpeedMultiplier;

		private Tween _moveTween;

		public override void Initialization()
		{
			// OnEnterState uses this component directly, so a TSCharacterFly parent must exist
			// before the state is entered.
			_characterFly = this.FindFirstParentComponent<TSCharacterFly>();
		}

		public override void PerformAction()
		{
			Fly();

			// Fly runs before the timer, so until the first refresh the owner steers toward the
			// previously set point.
			if (IntervalTimeToSetTarget < _elapsedTime)
			{
				SetTargetPosition();
				_elapsedTime = 0;
			}
			else
			{
				_elapsedTime += Time.deltaTime;
			}
		}

		protected virtual void Fly()
		{
			// 타겟이 없으면 처리하지 않습니다.
			if (Owner.TargetCharacter == null)
			{
				return;
			}

			// 타겟과의 거리를 계산합니다.
			_distanceToTarget = Vector3.Distance(position, _targetPosition);

			// X축의 최소 이동 거리 이내라면 이동을 멈춥니다.
			if (Mathf.Abs(position.x - _targetPosition.x) < MinimumDistanceX)
			{
				_characterFly.SetHorizontalMove(0);
			}
			else if (position.x < _targetPosition.x)
			{
				// 타겟의 x축 방향에 따라 이동 방향을 조정합니다.
				_characterFly.SetHorizontalMove(1);
			}
			else
			{
				_characterFly.SetHorizontalMove(-1);
			}

			// Y축의 최소 이동 거리 이내라면 이동을 멈춥니다.
			if (Mathf.Abs(position.y - _targetPosition.y) < MinimumDistanceY)
			{
				_characterFly.SetVerticalMove(0);
			}
			// 타겟의 y축 방향에 따라 이동 방향을 조정합니다.
			else if (position.y < _targetPosition.y)
			{
				_characterFly.SetVerticalMove(1);
			}
			else
			{
				_characterFly.SetVerticalMove(-1);
			}
		}

		private void SetTargetPosition()
		{
			if (Owner.TargetCharacter != null)
			{
				_targetPosition = Owner.TargetCharacter.position;

				// Offset is applied mirrored when the target is to the right and as is when it is
				// to the left. Equal x adds no Offset.
				if (_targetPosition.x > position.x)
				{
					_targetPosition += Offset.FlipX();
				}
				else if (_targetPosition.x < position.x)
				{
					_targetPosition += Offset;
				}

				_targetPosition += OffsetArea.GetVector3Value();
			}
		}

		public override void OnEnterState()
		{
			base.OnEnterState();
			SetTargetPosition();
			// The previous multiplier is saved here and restored on exit, when both movement
			// inputs are also zeroed.
			_defaultSpeedMultiplier = _characterFly.MovementSpeedMultiplier;
			_characterFly.SetMovementSpeedMultiplier(SpeedMultiplier);
		}

		public override void OnExitState()
		{
			base.OnExitState();
			if (_characterFly != null)
			{
				_characterFly.SetHorizontalMove(0);
				_characterFly.SetVerticalMove(0);
				_characterFly.SetMovementSpeedMultiplier(_defaultSpeedMultiplier);
			}
		}
	}
}
