/*
 * Flight ability: while flying, gravity is off and each ProcessAbility sets the controller force
 * to the stored horizontal and vertical directions times FlySpeed times MovementSpeedMultiplier.
 * StartFlight and StopFlight toggle IsFlying, gravity and the Flying movement state.
 * Initialization and ResetAbility call StartFlight when AlwaysFlying is set, and OnDeath calls
 * StopFlight. The directions come from SetHorizontalMove and SetVerticalMove and persist until
 * StopFlight or ResetAbility zeroes them. UpdateAnimator mirrors IsFlying into the Flying bool
 * registered in InitializeAnimatorParameters.
 */
using ObmeRix;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// 비행. 비행하는 동안 중력을 끄고, SetHorizontalMove와 SetVerticalMove로 정한 방향(-1 ~ 1)에
    /// 비행 속도(FlySpeed)와 속도 배율(MovementSpeedMultiplier)을 곱한 힘으로 움직입니다. 방향 전환은 AI가 맡습니다.
    /// </summary>
    public class TSCharacterFly : CharacterAbility
    {
        [Tooltip("비행 속도 (초당 거리)")]
        public float FlySpeed = 4f;
        [Tooltip("초기화할 때부터 비행합니다.")]
        public bool AlwaysFlying = true;

        /// <summary> 능력치 등에서 오는 이동 속도 배율. 기본 1. </summary>
        public float MovementSpeedMultiplier { get; private set; } = 1f;

        public bool IsFlying { get; private set; }

        /// <summary>
        /// Direction per axis in -1..1, kept between updates; ProcessAbility reapplies it every
        /// update until it is changed or zeroed.
        /// </summary>
        private float _horizontalMove;
        private float _verticalMove;

        private const string ANIMATOR_FLYING_PARAMETER_NAME = "Flying";
        private int _flyingAnimationParameter;

        public override Types Type
        {
            get { return Types.Fly; }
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
                    CharacterConditions.Snared,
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
                };
            }
        }

        public override void Initialization()
        {
            base.Initialization();

            // The multiplier is reset before StartFlight so a reused character starts flying at
            // plain FlySpeed.
            MovementSpeedMultiplier = 1f;
            if (AlwaysFlying)
            {
                StartFlight();
            }
        }

        protected override void InitializeAnimatorParameters()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            // UpdateAnimator checks Owner.AnimatorParameters, so registering here is what lets the
            // Flying bool be set while sanity checks are on.
            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_FLYING_PARAMETER_NAME, out _flyingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
        }

        public void SetHorizontalMove(float value)
        {
            // A value like 3 becomes 1, so the force per axis never exceeds FlySpeed times the
            // multiplier.
            _horizontalMove = Mathf.Clamp(value, -1f, 1f);
        }

        public void SetVerticalMove(float value)
        {
            _verticalMove = Mathf.Clamp(value, -1f, 1f);
        }

        public void SetMovementSpeedMultiplier(float multiplier)
        {
            MovementSpeedMultiplier = multiplier;
        }

        /// <summary> 중력을 끄고 비행 상태가 됩니다. </summary>
        public void StartFlight()
        {
            // Without a controller or owner the call returns early and IsFlying stays as it was.
            if (Controller == null || Owner == null)
            {
                return;
            }

            IsFlying = true;
            Controller.GravityActive(false);
            Owner.ChangeMovementState(MovementStates.Flying);
            PlayAbilityStartFeedbacks();
        }

        /// <summary> 비행을 멈추고 중력을 되돌립니다. </summary>
        public void StopFlight()
        {
            IsFlying = false;
            _horizontalMove = 0f;
            _verticalMove = 0f;

            if (Controller != null)
            {
                Controller.GravityActive(true);
            }
            // The state changes to Falling only if it is still Flying, so a state another ability
            // set in the meantime is left alone.
            if (Owner != null && _movement != null && _movement.CurrentState == MovementStates.Flying)
            {
                Owner.ChangeMovementState(MovementStates.Falling);
            }

            StopStartFeedbacks();
            PlayAbilityStopFeedbacks();
        }

        public override void ProcessAbility()
        {
            base.ProcessAbility();

            if (!IsFlying || Controller == null)
            {
                return;
            }

            // 대시나 강제 이동처럼 다른 능력이 힘을 다루는 동안에는 건드리지 않습니다.
            if (!AbilityAuthorized)
            {
                return;
            }

            // In any condition other than Normal the force is zeroed each update, so the character
            // stops instead of moving on at its last force.
            if (_condition != null && _condition.CurrentState != CharacterConditions.Normal)
            {
                Controller.SetForce(Vector2.zero);
                return;
            }

            // 다른 능력이 끝나면서 상태나 중력을 되돌렸을 수 있으므로 매번 다시 맞춥니다.
            Controller.GravityActive(false);
            if (_movement != null && _movement.CurrentState != MovementStates.Flying)
            {
                Owner.ChangeMovementState(MovementStates.Flying);
            }

            // Example: FlySpeed 4 and multiplier 1.5 give speed 6; directions 0.5 and -1 then give
            // force (3, -6).
            float speed = FlySpeed * MovementSpeedMultiplier;
            Controller.SetForce(new Vector2(_horizontalMove * speed, _verticalMove * speed));
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            if (IsFlying)
            {
                // Stopping on death turns gravity back on and clears the directions.
                StopFlight();
            }
        }

        public override void ResetAbility()
        {
            base.ResetAbility();

            _horizontalMove = 0f;
            _verticalMove = 0f;
            MovementSpeedMultiplier = 1f;

            // Directions and multiplier are zeroed and reset first, so a restart with AlwaysFlying
            // begins with no movement.
            if (AlwaysFlying)
            {
                StartFlight();
            }
        }

        public override void UpdateAnimator()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            // Passes the owner's sanity-check flag, so with checks off the hash is set even if the
            // controller has no Flying parameter.
            TSAnimatorEx.UpdateAnimatorBool(Animator, _flyingAnimationParameter, IsFlying, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
        }
    }
}
