/*
 * Drives one attack per state entry for an AI character. On each PerformAction tick it checks
 * whether an attack is allowed, and it may spend the tick on a turn animation. Otherwise it faces
 * the target, plays the normal or sequence attack animation with its feedbacks and, for monsters,
 * broadcasts a global attack-cast event. Movement toward the target, by snap-following or traced
 * walking, runs after the attack logic on every tick not spent turning. OnEnterState resets
 * _numberOfAttacks, and the sequence coroutine handle blocks new sequence attacks until
 * SequenceDuration has passed.
 */
using System.Collections;
using ObmeRix.Feedbacks;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIActionAttack : AIAction
    {
        //---------------------------------------------------------------------
        // AIActionAttack
        //---------------------------------------------------------------------
        public bool UnfacingOnAttacking = true;

        public bool UseFaceTarget;
        public bool UseTurnTarget;
        public bool UseTraceTarget;
        public bool BlockFlipOnTracing;
        public float TraceMinDistance;
        public bool UseFollowTarget;
        public bool IsSequence;
        public float SequenceDuration;

        public TSFeedbacks AttackFeedbacks;

        public string AttackAnimationName = "Attack1";

        /// <summary>
        /// A new array is built on each read. DetermineAttack passes it to ConditionState.Or and
        /// refuses to attack when that returns true.
        /// </summary>
        public CharacterConditions[] BlockingConditionStates
        {
            get
            {
                return new CharacterConditions[]
                {
                    CharacterConditions.Frozen,
                    CharacterConditions.Stunned,
                    CharacterConditions.Grabbed,
                    CharacterConditions.Paused,
                    CharacterConditions.Dead
                };
            }
        }

        /// <summary>
        /// Counts attacks started since the last OnEnterState. It only rises when an attack
        /// animation actually starts, so a failed play is tried again on the next tick.
        /// </summary>
        private int _numberOfAttacks;
        /// <summary>
        /// Non-null while ProcessSequenceAttack is waiting; that coroutine clears it itself when it
        /// finishes.
        /// </summary>
        private Coroutine _sequnceAttackCoroutine;

        //---------------------------------------------------------------------
        // Unity Message
        //---------------------------------------------------------------------

        public override void AutoGetComponents()
        {
            AttackFeedbacks = this.FindComponent<TSFeedbacks>("#Feedbacks/Attack");
        }

        public override void AutoNaming()
        {
        }

        public override void Initialization()
        {
            // Feedbacks are optional, and the null-conditional lets the action run without them.
            AttackFeedbacks?.Initialization(Owner);
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            // Resetting here allows a new attack after each state entry; without it,
            // DetermineAttack would refuse every later entry.
            _numberOfAttacks = 0;
        }

        public override void OnExitState()
        {
            base.OnExitState();
            // Flip is only re-enabled when this action could have disabled it in TraceTarget.
            if (BlockFlipOnTracing)
            {
                Owner.CanFlip = true;
            }
        }

        public override void PerformAction()
        {
            if (DetermineAttack())
            {
                // When a turn animation starts, the whole tick ends here: no attack, no event and
                // no follow or trace movement. The attack is tried again later because
                // _numberOfAttacks has not changed.
                if (TryTurnTarget())
                {
                    return;
                }

                FaceTarget();
                Attack();

                // 몬스터가 공격을 시작했습니다
                GlobalEventSendMonsterCastAttack();
            }

            // Runs every tick, whether or not an attack started this tick; FollowTarget takes
            // precedence over TraceTarget.
            if (UseFollowTarget)
            {
                FollowTarget();
            }
            else if (UseTraceTarget && Owner.HorizontalMovement != null)
            {
                TraceTarget();
            }
        }

        private bool DetermineAttack()
        {
            if (Owner.ConditionState.Or(BlockingConditionStates))
            {
                return false;
            }

            if (IsSequence && _sequnceAttackCoroutine != null)
            {
                return false;
            }

            if (_numberOfAttacks > 0)
            {
                return false;
            }

            return true;
        }

        private void Attack()
        {
            if (IsSequence)
            {
                // The animator call reports whether the animation started. Feedbacks, the counter
                // and the sequence timer only follow a successful start.
                if (Owner.CharacterAnimator.PlaySequenceAttackAnimation(AttackAnimationName))
                {
                    TriggerAttackFeedback();

                    _numberOfAttacks++;
                    _sequnceAttackCoroutine = StartXCoroutine(ProcessSequenceAttack());
                }
            }
            else
            {
                if (Owner.CharacterAnimator.PlayAttackAnimation(AttackAnimationName))
                {
                    TriggerAttackFeedback();
                    _numberOfAttacks++;
                }
            }
        }

        private void GlobalEventSendMonsterCastAttack()
        {
            // Only characters in the Monster camp broadcast; any other camp skips the event.
            if (Owner.Camp == CharacterCamps.Monster)
            {
                GlobalEvent<TSCharacter>.Send(GlobalEventType.MONSTER_CHARACTER_ATTACK_CAST, Owner);
            }
        }

        private IEnumerator ProcessSequenceAttack()
        {
            // Example: SequenceDuration 1.5 keeps the sequence animation for 1.5 s of scaled time
            // before StopSequenceAttackAnimation is called.
            yield return new WaitForSeconds(SequenceDuration);
            Owner.CharacterAnimator.StopSequenceAttackAnimation(AttackAnimationName);
            _sequnceAttackCoroutine = null;
        }

        protected void TriggerAttackFeedback()
        {
            AttackFeedbacks?.PlayFeedbacks(position, 0, 1f, false);
        }

        private bool TryTurnTarget()
        {
            // While attacking, returning false lets PerformAction go on to FaceTarget, which
            // returns early under the same guard.
            if (UnfacingOnAttacking && (Owner.CharacterAnimator.IsAttacking))
            {
                return false;
            }

            if (Brain.Target != null && UseTurnTarget)
            {
                // A target to the left while facing right, or to the right while facing left, is
                // behind and triggers a turn; an equal x never turns.
                if (position.x > Brain.Target.position.x && Owner.IsFacingRight)
                {
                    Owner.CharacterAnimator.PlayTurnAnimation();
                    return true;
                }

                if (position.x < Brain.Target.position.x && !Owner.IsFacingRight)
                {
                    Owner.CharacterAnimator.PlayTurnAnimation();
                    return true;
                }
            }

            return false;
        }

        private void FaceTarget()
        {
            if (UnfacingOnAttacking && (Owner.CharacterAnimator.IsAttacking))
            {
                return;
            }

            if (Brain.Target != null && UseFaceTarget)
            {
                // An equal x falls to the else branch and faces right.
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

        private void FollowTarget()
        {
            if (Brain.Target != null)
            {
                // Snaps only the x coordinate to the target; the two-argument Vector3 sets z to 0.
                Owner.transform.position = new Vector3(Owner.Target.position.x, Owner.transform.position.y);
            }
        }

        private void TraceTarget()
        {
            // Example: TraceMinDistance 1.5, owner x 0, target x 2: the gap of 2 exceeds 1.5, so
            // move input is +1. Within the distance, or at an equal x, no move call is made here.
            if (Owner.position.x < Owner.Target.position.x)
            {
                if (Owner.Target.position.x - Owner.position.x > TraceMinDistance)
                {
                    // CanFlip stays false until OnExitState restores it.
                    if (BlockFlipOnTracing)
                    {
                        Owner.CanFlip = false;
                    }

                    Owner.HorizontalMovement.SetHorizontalMove(1);
                }
            }
            else if (Owner.position.x > Owner.Target.position.x)
            {
                if (Owner.position.x - Owner.Target.position.x > TraceMinDistance)
                {
                    if (BlockFlipOnTracing)
                    {
                        Owner.CanFlip = false;
                    }

                    Owner.HorizontalMovement.SetHorizontalMove(-1);
                }
            }
        }

        /// <summary>
        /// Takes the name of the animation that ended; any other name leaves the feedbacks running.
        /// </summary>
        public void OnAttackAnimationExitEvent(string animationName)
        {
            // 공격 애니메이션이 종료되면 AttackFeedbacks를 종료합니다.
            if (AttackAnimationName == animationName)
            {
                AttackFeedbacks?.StopFeedbacks();
            }
        }

        public override void StopFeedbacks()
        {
            base.StopFeedbacks();
            // Stops the base feedbacks first, then this action's attack feedbacks.
            AttackFeedbacks?.StopFeedbacks();
        }
    }
}
