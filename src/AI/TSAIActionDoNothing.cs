/*
 * Holds the owner idle for the duration of the state. It can zero horizontal movement every tick
 * and lock flipping from entry to exit. On exit it can turn the owner toward the brain's target.
 */
using UnityEngine;

namespace ObmeRix.AI
{
    public class TSAIActionDoNothing : AIAction
    {
        public bool ExitFaceTarget;
        public bool ActionToStopMove;
        public bool ActionToFaceFix;

        /// <summary>
        /// Runs every tick, so any horizontal input set elsewhere is cleared again while this state
        /// is active.
        /// </summary>
        public override void PerformAction()
        {
            // 1. 이동을 제한합니다.
            if (ActionToStopMove && Owner.HorizontalMovement != null)
            {
                Owner.HorizontalMovement.ResetHorizontalMove();
            }
        }

        public override void OnEnterState()
        {
            base.OnEnterState();

            if (ActionToFaceFix)
            {
                Owner.CanFlip = false;
            }
        }

        public override void OnExitState()
        {
            base.OnExitState();

            if (ActionToFaceFix)
            {
                // Flipping is re-enabled before FaceTarget runs on exit.
                Owner.CanFlip = true;
            }

            if (ExitFaceTarget)
            {
                FaceTarget();
            }
        }

        protected virtual void FaceTarget()
        {
            // Checked again here because derived classes may call this outside OnExitState.
            if (ExitFaceTarget == false)
            {
                return;
            }

            if (Brain.Target == null)
            {
                return;
            }

            // Uses this component's own position, and an equal x falls through to facing right.
            if (position.x > Brain.Target.position.x)
            {
                Owner.Face(TSCharacter.FacingDirections.Left);
            }
            else
            {
                Owner.Face(TSCharacter.FacingDirections.Right);
            }
        }
    }
}
