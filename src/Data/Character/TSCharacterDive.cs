using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data.Character
{
    /// <summary>
    /// 강하. 공중에서만 쓸 수 있으며, 시작하면 가로 힘을 없애고 DiveSpeed로 곧장 내리꽂다가 바닥에 닿으면 끝납니다.
    /// 대시(CharacterDash)는 이 능력이 허가된 동안 아래 입력이면 대시하지 않고 강하에 맡깁니다.
    /// </summary>
    public class TSCharacterDive : CharacterAbility
    {
        [Tooltip("내리꽂는 속도 (초당 거리)")]
        public float DiveSpeed = 20f;

        public bool IsDiving { get; private set; }

        private const string ANIMATOR_DIVING_PARAMETER_NAME = "Diving";
        private int _divingAnimationParameter;

        public override Types Type
        {
            get { return Types.Dive; }
        }

        public override CharacterConditions[] BlockingConditionStates
        {
            get
            {
                return new CharacterConditions[]
                {
                    CharacterConditions.Frozen,
                    CharacterConditions.Stunned,
                    CharacterConditions.Grabbed,
                    CharacterConditions.Dead,
                };
            }
        }

        public override MovementStates[] BlockingMovementStates
        {
            get
            {
                return new MovementStates[]
                {
                    MovementStates.Dashing,
                    MovementStates.ConsumingPotion,
                    MovementStates.LadderClimbing,
                    MovementStates.LadderClimbed,
                    MovementStates.LedgeHanging,
                    MovementStates.LedgeClimbing,
                };
            }
        }

        /// <summary> 차단 상태가 아니고 공중에 있을 때만 허가됩니다. </summary>
        public override bool AbilityAuthorized
        {
            get
            {
                if (!base.AbilityAuthorized)
                {
                    return false;
                }

                return Controller != null && !Controller.State.IsGrounded;
            }
        }

        protected override void InitializeAnimatorParameters()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_DIVING_PARAMETER_NAME, out _divingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
        }

        /// <summary> 공중에서 곧장 아래로 내리꽂습니다. </summary>
        public void StartDive()
        {
            if (IsDiving || !AbilityAuthorized)
            {
                return;
            }

            LogInfo("강하를 시작합니다.");

            IsDiving = true;
            Controller.GravityActive(true);
            Controller.SetForce(new Vector2(0f, -DiveSpeed));
            Owner.ChangeMovementState(MovementStates.Diving);
            PlayAbilityStartFeedbacks();
        }

        public override void ProcessAbility()
        {
            base.ProcessAbility();

            if (!IsDiving)
            {
                return;
            }

            // 다른 능력이 상태를 바꿨으면 그 상태를 두고 끝냅니다.
            if (_movement.CurrentState != MovementStates.Diving)
            {
                StopDive(false);
                return;
            }

            if (Controller.State.IsGrounded)
            {
                StopDive(true);
                return;
            }

            Controller.SetForce(new Vector2(0f, -DiveSpeed));
        }

        private void StopDive(bool landed)
        {
            LogInfo("강하를 끝냅니다.");

            IsDiving = false;
            StopStartFeedbacks();
            PlayAbilityStopFeedbacks();

            if (landed)
            {
                Controller.ResetForce();
                Owner.ChangeMovementState(MovementStates.Idle);
            }
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            if (IsDiving)
            {
                StopDive(false);
            }
        }

        public override void ResetAbility()
        {
            base.ResetAbility();
            IsDiving = false;
        }

        public override void UpdateAnimator()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            TSAnimatorEx.UpdateAnimatorBool(Animator, _divingAnimationParameter, IsDiving, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
        }
    }
}
