/*
 * Steers a flyer toward Brain.AttackPosition one axis at a time, with full-strength inputs and no
 * dead zone. When a wall on the side it is moving toward blocks it, it moves that axis of the
 * attack point to the current position. That lets a reach check on Brain.AttackPosition pass
 * instead of the flyer pushing forever. The flyer's speed multiplier is swapped in on entry and
 * restored on exit.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    /// <summary>
    /// 어택 지점까지 비행합니다.
    /// </summary>
    public class TSActionFlyTowardsAttackPosition : AIAction
    {
        public float SpeedMultiplier = 1f;

        protected bool _isFlying;
        protected float _defaultSpeedMultiplier;
        protected TSCharacterFly _characterFly;

        public override void AutoNaming()
        {
        }

        public override void Initialization()
        {
            _characterFly = this.FindFirstParentComponent<TSCharacterFly>();
        }

        /// <summary>
        /// When positions are exactly equal on an axis, neither branch runs and that axis keeps its
        /// previous input.
        /// </summary>
        public override void PerformAction()
        {
            // 1. 수평 이동
            if (Brain.position.x < Brain.AttackPosition.x)
            {
                _characterFly.SetHorizontalMove(1f);

                if (Owner.Controller.State.IsCollidingRight)
                {
                    // Writes into the brain's stored attack point. The next tick sees equal x and
                    // stops changing horizontal input.
                    Brain.AttackPosition.x = Brain.position.x;
                }
            }
            else if (Brain.position.x > Brain.AttackPosition.x)
            {
                _characterFly.SetHorizontalMove(-1f);

                if (Owner.Controller.State.IsCollidingLeft)
                {
                    Brain.AttackPosition.x = Brain.position.x;
                }
            }

            // 2. 수직 이동
            if (Brain.position.y < Brain.AttackPosition.y)
            {
                _characterFly.SetVerticalMove(1f);

                // The same rewrite applies vertically: hitting a ceiling while climbing, or the
                // ground while descending, moves the goal height to the current height.
                if (Owner.Controller.State.IsCollidingAbove)
                {
                    Brain.AttackPosition.y = Brain.position.y;
                }
            }
            else if (Brain.position.y > Brain.AttackPosition.y)
            {
                _characterFly.SetVerticalMove(-1f);

                if (Owner.Controller.State.IsCollidingBelow)
                {
                    Brain.AttackPosition.y = Brain.position.y;
                }
            }
        }

        public override void OnEnterState()
        {
            base.OnEnterState();

            // Saved on every entry so that exit restores the value in effect before this state.
            _defaultSpeedMultiplier = _characterFly.MovementSpeedMultiplier;
            _characterFly.SetMovementSpeedMultiplier(SpeedMultiplier);
        }

        public override void OnExitState()
        {
            base.OnExitState();

            _characterFly.SetMovementSpeedMultiplier(_defaultSpeedMultiplier);
        }
    }
}
