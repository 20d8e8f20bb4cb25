/*
 * Reports whether the flyer has reached Brain.AttackPosition on both axes. For each axis already
 * within MinimumDistance, it also zeroes that axis's fly input so the flyer stops there. It is
 * meant to pair with an action that steers toward the same point.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    /// <summary>
    /// 어택 지점까지 비행할지 결정합니다.
    /// </summary>
    public class AIDecisionFlyTowardsAttackPosition : AIDecision
    {
        /// <summary>
        /// Per-axis tolerance. For example, with 0.5, a gap of 0.3 on x and 1 on y stops horizontal
        /// input but returns false.
        /// </summary>
        public float MinimumDistance;

        private TSCharacterFly _characterFly;
        private bool _isMoveHorizontal;
        private bool _isMoveVertical;

        public override void Initialization()
        {
            _characterFly = this.FindFirstParentComponent<TSCharacterFly>();
        }

        public override void AutoNaming()
        {
        }

        public override bool Decide(out int stateIndex)
        {
            if (!base.Decide(out stateIndex))
            {
                return false;
            }

            if (Mathf.Abs(Brain.position.x - Brain.AttackPosition.x) < MinimumDistance)
            {
                // Only the settled axis is halted, and the other keeps whatever input the flying
                // action last gave it.
                _characterFly.SetHorizontalMove(0);
                _isMoveHorizontal = false;
            }
            else
            {
                _isMoveHorizontal = true;
            }

            if (Mathf.Abs(Brain.position.y - Brain.AttackPosition.y) < MinimumDistance)
            {
                _characterFly.SetVerticalMove(0);
                _isMoveVertical = false;
            }
            else
            {
                _isMoveVertical = true;
            }

            // Passes only when both axes are inside the tolerance.
            if (_isMoveHorizontal || _isMoveVertical)
            {
                return false;
            }

            return true;
        }
    }
}
