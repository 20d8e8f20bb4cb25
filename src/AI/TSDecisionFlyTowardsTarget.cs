/*
 * Decides whether the flyer has arrived near the brain target, after mirroring Offset to the
 * target's side. Each axis within MinimumDistance has its fly input zeroed. The decision passes
 * only when every axis being checked is inside that range.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    /// <summary>
    /// 타겟 방향으로 비행할지 결정합니다.
    /// </summary>
    public class TSDecisionFlyTowardsTarget : AIDecision
    {
        public float MinimumDistance;
        /// <summary>
        /// When true, vertical distance is ignored and only the horizontal gap decides arrival.
        /// </summary>
        public bool IgnoreDistanceY;
        public Vector3 Offset;

        private TSCharacterFly _characterFly;
        private bool _isMoveHorizontal;
        private bool _isMoveVertical;
        private float _distanceX;
        private float _distanceY;
        private Vector3 _targetPosition;

        public override void Initialization()
        {
            _characterFly = this.FindFirstParentComponent<TSCharacterFly>();
        }

        /// <summary>
        /// A failing base check returns before any fly inputs are touched.
        /// </summary>
        public override bool Decide(out int stateIndex)
        {
            if (!base.Decide(out stateIndex))
            {
                return false;
            }

            if (!TryFlyTowardsTarget())
            {
                return false;
            }

            return true;
        }

        private bool TryFlyTowardsTarget()
        {
            // With no target, no inputs are changed and the decision fails.
            if (Brain.Target == null)
            {
                return false;
            }

            _targetPosition = Brain.Target.position;
            // The side is judged from this component's position, while the gaps below are measured
            // from Brain.position.
            if (_targetPosition.x > position.x)
            {
                _targetPosition += Offset.FlipX();
            }
            else if (_targetPosition.x < position.x)
            {
                _targetPosition += Offset;
            }

            // For example, with MinimumDistance 1, a gap of 0.4 on x and 3 on y passes when
            // IgnoreDistanceY is set and fails otherwise.
            _distanceX = Mathf.Abs(Brain.position.x - _targetPosition.x);
            _distanceY = Mathf.Abs(Brain.position.y - _targetPosition.y);

            // 1. 수평 이동
            if (_distanceX < MinimumDistance)
            {
                // Both axes are evaluated before the result is returned, so a settled axis is
                // halted even when the other still fails.
                _characterFly.SetHorizontalMove(0);
                _isMoveHorizontal = false;
            }
            else
            {
                _isMoveHorizontal = true;
            }

            // 2. 수직 이동
            if (IgnoreDistanceY == false)
            {
                if (_distanceY < MinimumDistance)
                {
                    _characterFly.SetVerticalMove(0);
                    _isMoveVertical = false;
                }
                else
                {
                    _isMoveVertical = true;
                }
            }
            else
            {
                // Vertical input is left as it was when vertical distance is ignored.
                _isMoveVertical = false;
            }

            if (_isMoveHorizontal)
            {
                return false;
            }

            if (_isMoveVertical)
            {
                return false;
            }

            return true;
        }
    }
}
