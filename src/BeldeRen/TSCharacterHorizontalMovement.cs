/*
 * Horizontal walking ability: each ProcessAbility takes the direction set by HandleInput from
 * horizontal input or by SetHorizontalMove, drops it to zero inside the input dead zone, turns the
 * character toward it, and sends direction times MovementSpeed, MovementSpeedMultiplier and
 * AIMovementSpeedMultiplier to the controller as horizontal force. That force also picks Walking
 * or Idle on the ground and drives the Walking and Speed animator parameters. Any held lock key, a
 * non-Normal condition or an unauthorized ability stops the force. Locks are shared state that
 * each holder releases with the key it locked with.
 */
using System.Collections.Generic;
using ObmeRix;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// 가로 이동. 플레이어는 가로 입력으로, AI는 SetHorizontalMove로 방향을 정하고,
    /// 이동 속도(MovementSpeed)와 속도 배율(MovementSpeedMultiplier)을 곱한 힘을 컨트롤러에 줍니다.
    /// 바닥에서는 이동 여부에 따라 걷기(Walking)와 대기(Idle)를 정합니다.
    /// LockMovement로 잠근 주체가 하나라도 있으면 움직이지 않습니다.
    /// </summary>
    public class TSCharacterHorizontalMovement : CharacterAbility
    {
        #region Fields

        /// <summary>
        /// Initialization and ResetHorizontalSpeed copy this into MovementSpeed, so a runtime
        /// change takes effect only after one of them.
        /// </summary>
        [Tooltip("기본 이동 속도 (초당 거리)")]
        public float WalkSpeed = 6f;

        [Tooltip("입력 방향으로 캐릭터를 뒤집을지 여부")]
        public bool FlipCharacterToFaceDirection = true;
        [Tooltip("방향이 바뀌면 바로 뒤집지 않고 방향 전환 애니메이션을 재생합니다. (애니메이션 이벤트가 뒤집습니다)")]
        public bool TurnDependingOnDirection;

        /// <summary> 현재 이동 속도. ResetHorizontalSpeed로 WalkSpeed로 돌아갑니다. </summary>
        public float MovementSpeed { get; set; }

        /// <summary> 능력치 등에서 오는 이동 속도 배율. 기본 1. </summary>
        public float MovementSpeedMultiplier { get; private set; } = 1f;

        /// <summary> AI 행동이 정하는 이동 속도 배율. 기본 1. </summary>
        public float AIMovementSpeedMultiplier { get; set; } = 1f;

        /// <summary> 이번 갱신에 적용한 가로 힘. </summary>
        public float HorizontalMovementForce { get; private set; }

        /// <summary>
        /// One lock from any caller is enough to stop movement until that same key is released.
        /// </summary>
        public bool IsMovementLocked
        {
            get { return _movementLockers.Count > 0; }
        }

        private float _horizontalMove;
        /// <summary>
        /// Being a set, locking twice with one key stores it once, so one UnlockMovement releases
        /// it; keys compare by the set's equality, which is reference equality for objects that do
        /// not override it.
        /// </summary>
        private readonly HashSet<object> _movementLockers = new HashSet<object>();

        private const string ANIMATOR_WALKING_PARAMETER_NAME = "Walking";
        private const string ANIMATOR_SPEED_PARAMETER_NAME = "Speed";
        private int _walkingAnimationParameter;
        private int _speedAnimationParameter;

        #endregion

        public override Types Type
        {
            get { return Types.HorizontalMovement; }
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
                    MovementStates.LadderClimbing,
                    MovementStates.LadderClimbed,
                    MovementStates.LedgeHanging,
                    MovementStates.LedgeClimbing,
                };
            }
        }

        #region Initialization

        public override void Initialization()
        {
            base.Initialization();

            MovementSpeed = WalkSpeed;
            MovementSpeedMultiplier = 1f;
            _horizontalMove = 0f;
        }

        protected override void InitializeAnimatorParameters()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_WALKING_PARAMETER_NAME, out _walkingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_SPEED_PARAMETER_NAME, out _speedAnimationParameter, AnimatorControllerParameterType.Float, Owner.AnimatorParameters);
        }

        #endregion

        #region Input

        protected override void HandleInput()
        {
            // Player input and SetHorizontalMove write the same field, so whichever runs later
            // before processing wins.
            _horizontalMove = _horizontalInput;
        }

        /// <summary> AI가 이동 방향(-1 ~ 1)을 정합니다. </summary>
        public void SetHorizontalMove(float value)
        {
            // Not clamped: the value scales the force directly, e.g. 0.5 moves at half speed.
            _horizontalMove = value;
        }

        public void ResetHorizontalMove()
        {
            _horizontalMove = 0f;
        }

        public override void ResetInput()
        {
            base.ResetInput();
            _horizontalMove = 0f;
        }

        #endregion

        #region Speed

        public void SetMovementSpeedMultiplier(float multiplier)
        {
            MovementSpeedMultiplier = multiplier;
        }

        public void ResetMovementSpeedMultiplier()
        {
            MovementSpeedMultiplier = 1f;
        }

        public void ResetHorizontalSpeed()
        {
            MovementSpeed = WalkSpeed;
        }

        /// <summary> key가 잠금을 풀 때까지 가로 이동을 멈춥니다. 같은 key로 여러 번 잠가도 한 번 풀면 됩니다. </summary>
        public void LockMovement(object key)
        {
            if (key == null)
            {
                return;
            }

            // Stops movement at once instead of waiting for the next ProcessAbility.
            _movementLockers.Add(key);
            StopMovement();
        }

        public void UnlockMovement(object key)
        {
            if (key == null)
            {
                return;
            }

            // Removing a key that was never added does nothing, and other keys still hold the
            // lock.
            _movementLockers.Remove(key);
        }

        #endregion

        #region Process

        public override void ProcessAbility()
        {
            base.ProcessAbility();

            if (Owner == null || Controller == null)
            {
                return;
            }

            // When not authorized only the reported force is cleared; the controller's force and
            // the movement state are left as they are.
            if (!AbilityAuthorized)
            {
                // 다른 능력이 가로 힘을 다루는 동안에는 건드리지 않습니다.
                HorizontalMovementForce = 0f;
                return;
            }

            // While locked or not Normal, StopMovement zeroes the controller force every update
            // and turns Walking into Idle.
            if (IsMovementLocked || (_condition != null && _condition.CurrentState != CharacterConditions.Normal))
            {
                StopMovement();
                return;
            }

            HandleHorizontalMovement();
            UpdateMovementState();
        }

        private void HandleHorizontalMovement()
        {
            float normalizedMove = _horizontalMove;
            // Example: with a threshold x of 0.1, a value of 0.05 counts as no movement, so
            // neither turning nor walking happens.
            if (Mathf.Abs(normalizedMove) < TSInputManager.ThresholdCharacter.x)
            {
                normalizedMove = 0f;
            }

            if (FlipCharacterToFaceDirection && Owner.CanFlip)
            {
                // A turn happens only when moving against the current facing; zero movement never
                // turns the character.
                if ((normalizedMove > 0f && !Owner.IsFacingRight) || (normalizedMove < 0f && Owner.IsFacingRight))
                {
                    if (TurnDependingOnDirection && Owner.CharacterAnimator != null)
                    {
                        // Facing is left for the animation to change, so while facing stays wrong
                        // this call repeats on each update.
                        Owner.CharacterAnimator.PlayTurnAnimation();
                    }
                    else
                    {
                        Owner.Flip();
                    }
                }
            }

            // Example: direction 1, MovementSpeed 6, multiplier 1.2 and AI multiplier 0.5 give 6 ×
            // 1.2 × 0.5 = 3.6.
            HorizontalMovementForce = normalizedMove * MovementSpeed * MovementSpeedMultiplier * AIMovementSpeedMultiplier;
            Controller.SetHorizontalForce(HorizontalMovementForce);
        }

        /// <summary> 바닥에 서 있으면 이동 여부에 따라 걷기와 대기를 정합니다. (공중 상태는 TSCharacter가 정합니다.) </summary>
        private void UpdateMovementState()
        {
            if (_movement == null)
            {
                return;
            }

            // This method switches only Idle and Walking, and only on the ground, so jump or fall
            // states are left alone.
            if (Controller.State.IsGrounded && _movement.Or(MovementStates.Idle, MovementStates.Walking))
            {
                // Any nonzero force counts as walking.
                Owner.ChangeMovementState(Mathf.Abs(HorizontalMovementForce) > 0f ? MovementStates.Walking : MovementStates.Idle);
            }
        }

        private void StopMovement()
        {
            HorizontalMovementForce = 0f;
            if (Controller != null)
            {
                Controller.SetHorizontalForce(0f);
            }

            // Only Walking goes back to Idle, so stopping in the air keeps the air state.
            if (_movement != null && _movement.CurrentState == MovementStates.Walking)
            {
                Owner.ChangeMovementState(MovementStates.Idle);
            }
        }

        public override void ResetAbility()
        {
            base.ResetAbility();

            // ResetInput zeroes the direction; MovementSpeed and MovementSpeedMultiplier are not
            // reset here.
            ResetInput();
            AIMovementSpeedMultiplier = 1f;
            // Every lock key is dropped, whoever holds it.
            _movementLockers.Clear();
            HorizontalMovementForce = 0f;

            if (Animator != null && Owner != null)
            {
                // Walking is set to false right away instead of waiting for UpdateAnimator.
                TSAnimatorEx.UpdateAnimatorBool(Animator, _walkingAnimationParameter, false, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
            }
        }

        #endregion

        #region Animator

        public override void UpdateAnimator()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            // Walking follows the movement state, not the force, so it agrees with the Idle and
            // Walking choice made in UpdateMovementState.
            TSAnimatorEx.UpdateAnimatorBool(Animator, _walkingAnimationParameter, (_movement != null && _movement.CurrentState == MovementStates.Walking), Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
            // Speed gets the absolute force, e.g. -3.6 when moving left sends 3.6. This float
            // setter always applies the list check.
            TSAnimatorEx.UpdateAnimatorFloat(Animator, _speedAnimationParameter, Mathf.Abs(HorizontalMovementForce), Owner.AnimatorParameters);
        }

        #endregion
    }
}
