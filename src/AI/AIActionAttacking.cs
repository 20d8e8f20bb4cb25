/*
 * Keeps an AI character in an attacking pose. Entering the state turns on the animator bool named
 * by AttackAnimationName and resets the controller's force, and leaving clears the bool. Each
 * tick, the action only turns the character toward the brain's target. Attack and FaceTarget are
 * virtual, and here Attack only calls FaceTarget.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIActionAttacking : AIAction
    {
        //---------------------------------------------------------------------
        // AIActionAttacking
        //---------------------------------------------------------------------
        public bool UseFaceTarget = true;

        public bool UnfacingOnAttacking = true;

        /// <summary>
        /// 이 AI에 진입할 때 애니메이터 Bool 파라미터를 켭니다
        /// </summary>
        public string AttackAnimationName = "IsAttacking1";

        public bool IsCancel;

        // [protected]
        protected TSCharacter _character;
        /// <summary>
        /// True between OnEnterState and OnExitState.
        /// </summary>
        protected bool _attacking;

        //---------------------------------------------------------------------
        // Unity Message
        //---------------------------------------------------------------------

        public override void AutoNaming()
        {
        }

        public override void Initialization()
        {
            // FaceTarget uses this parent lookup, whereas the enter and exit handlers use Owner.
            _character = GetComponentInParent<TSCharacter>();
        }

        public override void PerformAction()
        {
            Attack();
        }

        protected virtual void FaceTarget()
        {
            if (!UseFaceTarget)
            {
                return;
            }

            // While an attack animation plays, the facing stays fixed when UnfacingOnAttacking is
            // set.
            if (UnfacingOnAttacking && (_character.CharacterAnimator.IsAttacking))
            {
                return;
            }

            // An equal x faces right.
            if (position.x > Brain.Target.position.x)
            {
                _character.Face(TSCharacter.FacingDirections.Left);
            }
            else
            {
                _character.Face(TSCharacter.FacingDirections.Right);
            }
        }

        protected virtual void Attack()
        {
            FaceTarget();
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            TSAnimatorEx.UpdateAnimatorBoolIfExists(Owner.Animator, AttackAnimationName, true, true);
            Owner.Controller.ResetForce();
            _attacking = true;
        }

        public override void OnExitState()
        {
            base.OnExitState();
            TSAnimatorEx.UpdateAnimatorBoolIfExists(Owner.Animator, AttackAnimationName, false, true);
            _attacking = false;
        }
    }
}
