/*
 * Steers a flyer toward a point near its target character using per-axis fly inputs. The point is
 * stored on entry and re-sampled at a fixed interval. OnEnterState saves the flyer's speed
 * multiplier and applies SpeedMultiplier. OnExitState zeroes both inputs and restores the saved
 * multiplier.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    /// <summary>
    /// 대상까지 비행합니다.
    /// </summary>
    public class TSAIActionFlyTowardsTarget : AIAction
    {
        [Tooltip("True라면 Y축 이동을 제한시킵니다.")]
        public bool IsLockPosY;

        public Vector3 Offset;
        public Vector2 OffsetArea;
        /// <summary>
        /// Per-axis dead zone: inside it, that axis's input is set to 0.
        /// </summary>
        public float MinimumDistance = 1f;
        /// <summary>
        /// Seconds between target re-samples. With 0, the point refreshes every second tick,
        /// because the comparison is strict and the timer starts from zero after each refresh.
        /// </summary>
        public float IntervalTimeToSetTarget;
        /// <summary>
        /// Applied on entry in place of the flyer's multiplier, which is restored on exit.
        /// </summary>
        public float SpeedMultiplier = 1f;

        public Transform Target;

        private TSCharacterFly _characterFly;
        private Vector3 _targetPosition;
        private float _distanceToTarget;
        private float _elapsedTime;

        private float _defaultSpeedMultiplier;

        public override void Initialization()
        {
            _characterFly = this.FindFirstParentComponent<TSCharacterFly>();
        }

        /// <summary>
        /// Fly steers toward the last stored point before the refresh below. OnEnterState stores
        /// the first one.
        /// </summary>
        public override void PerformAction()
        {
            Fly();

            // 1. 어택 위치 결정
            if (IntervalTimeToSetTarget < _elapsedTime)
            {
                SetTargetPosition();
                _elapsedTime = 0f;
            }
            else
            {
                _elapsedTime += Time.deltaTime;
            }
        }

        protected virtual void Fly()
        {
            // Without a target character, the inputs keep their previous values.
            if (Owner.TargetCharacter == null)
            {
                return;
            }

            _distanceToTarget = Vector3.Distance(position, _targetPosition);

            // 1. 어택 위치가 정해져 있다면 해당 위치를 향해 이동
            // 1-1. 수평 이동
            if (Mathf.Abs(position.x - _targetPosition.x) < MinimumDistance)
            {
                // Inputs are the unit values −1, 0 or 1, so speed comes only from the flyer's
                // multiplier.
                _characterFly.SetHorizontalMove(0f);
            }
            else if (position.x < _targetPosition.x)
            {
                _characterFly.SetHorizontalMove(1f);
            }
            else
            {
                _characterFly.SetHorizontalMove(-1f);
            }

            // Y축이 제한된 상태라면 추가하지 않는다.
            if (IsLockPosY)
            {
                // When locked, the vertical input is not changed here at all.
                return;
            }

            // 1-2. 수직 이동
            if (Mathf.Abs(position.y - _targetPosition.y) < MinimumDistance)
            {
                _characterFly.SetVerticalMove(0f);
            }
            else if (position.y < _targetPosition.y)
            {
                _characterFly.SetVerticalMove(1f);
            }
            else
            {
                _characterFly.SetVerticalMove(-1f);
            }
        }

        private void SetTargetPosition()
        {
            // With no target character, the previously stored point is kept.
            if (Owner.TargetCharacter != null)
            {
                _targetPosition = Owner.TargetCharacter.position;
                // Offset is mirrored by side: a target to the right gets Offset.FlipX(), a target
                // to the left gets Offset, and an equal x gets neither. OffsetArea is added in all
                // three cases.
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

            // Saved before overwriting so that OnExitState can restore it.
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
