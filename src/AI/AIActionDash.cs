/*
 * Starts one dash when the AI enters this state and does nothing on later ticks. It can first turn
 * the character toward the brain's target. When horizontal movement turns depending on direction,
 * a coroutine delays the dash until the turn animation has finished; otherwise the dash starts at
 * once. With no CharacterDash found, entering the state has no effect.
 */
using System.Collections;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIActionDash : AIAction
    {
        //---------------------------------------------------------------------
        // AIActionDash
        //---------------------------------------------------------------------
        public CharacterDash Dash;

        public bool StartFaceTarget;

        //---------------------------------------------------------------------
        // Unity Message
        //---------------------------------------------------------------------

        public override void AutoGetComponents()
        {
            // Taken from the parents of this object, not from this object itself.
            Dash = this.FindFirstParentComponent<CharacterDash>();
        }

        public override void AutoNaming()
        {
        }

        public override void Initialization()
        {
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            StartDash();
        }

        public override void OnExitState()
        {
            base.OnExitState();
        }

        /// <summary>
        /// Empty: the dash fires only once, from OnEnterState.
        /// </summary>
        public override void PerformAction()
        {
        }

        protected virtual void StartDash()
        {
            if (Dash != null)
            {
                if (StartFaceTarget)
                {
                    FaceTarget();
                }

                // In this mode the dash is deferred to ProcessDash instead of starting on this
                // call.
                if (Owner.HorizontalMovement.TurnDependingOnDirection)
                {
                    StartXCoroutine(ProcessDash());
                }
                else
                {
                    Dash.StartDash();
                }
            }
        }

        private void FaceTarget()
        {
            if (Brain.Target != null)
            {
                // An equal x faces right.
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

        private IEnumerator ProcessDash()
        {
            // 대시로 전환하기 전에 방향 전환 애니메이션이 완료될 때까지 기다립니다.
            yield return new WaitUntil(() => Owner.CharacterAnimator.IsTurning == false);
            Dash.StartDash();
        }
    }
}
