/*
 * Lets a character jump, counting jumps in the air and refilling them on landing. The player jumps
 * on the jump button's press; JumpStart and PointJump can also be called directly, and both pass
 * through TryJump before Jump applies the vertical force. Jump takes the speed needed to reach
 * JumpHeight under the controller's gravity. PointJump also works out a horizontal speed that
 * lands on the target. Track and point jumps lock horizontal movement, keyed by this ability;
 * ProcessAbility releases the lock and refills the jump count when the character lands.
 * UpdateAnimator mirrors the movement state and the double-jump flag into two animator bools.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 점프. 플레이어는 점프 버튼으로, 몬스터는 애니메이션 이벤트(JumpStart, PointJump)로 점프합니다.
    /// JumpHeight 높이에 닿는 세로 힘을 주고, 바닥에 닿으면 남은 점프 횟수를 NumberOfJumps로 되돌립니다.
    /// 공중에서 한 점프는 이중 점프(IsDoubleJumping)입니다.
    /// </summary>
    public class CharacterJump : CharacterAbility
    {
        #region Fields

        [Tooltip("점프로 오르는 높이")]
        public float JumpHeight = 3f;
        [Tooltip("바닥에 닿기 전까지 할 수 있는 점프 횟수 (2 이상이면 이중 점프)")]
        public int NumberOfJumps = 2;
        [Tooltip("목표를 쫓는 점프(Track)의 가로 속도")]
        public float TrackJumpSpeed = 6f;

        /// <summary> 바닥에 닿기 전까지 남은 점프 횟수 </summary>
        public int NumberOfJumpsLeft { get; private set; }

        /// <summary> 공중에서 점프해 아직 바닥에 닿지 않았으면 true </summary>
        public bool IsDoubleJumping { get; private set; }

        /// <summary> 이 점프가 가로 이동을 잠갔으면 true. 바닥에 닿으면 풉니다. </summary>
        private bool _isMovementLocked;
        /// <summary>
        /// Taken from the same GameObject at Initialization; without it the lock and unlock calls
        /// below do nothing.
        /// </summary>
        private TSCharacterHorizontalMovement _horizontalMovement;

        private const string ANIMATOR_JUMPING_PARAMETER_NAME = "Jumping";
        private const string ANIMATOR_DOUBLE_JUMPING_PARAMETER_NAME = "DoubleJumping";
        private int _jumpingAnimationParameter;
        private int _doubleJumpingAnimationParameter;

        #endregion

        public override Types Type
        {
            get { return Types.Jump; }
        }

        public override CharacterConditions[] BlockingConditionStates
        {
            // Builds a new array on every read.
            get
            {
                return new CharacterConditions[]
                {
                    CharacterConditions.Frozen,
                    CharacterConditions.Stunned,
                    CharacterConditions.Grabbed,
                    CharacterConditions.Snared,
                    CharacterConditions.Paused,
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
                    MovementStates.Crouching,
                    MovementStates.Crawling,
                    MovementStates.Dashing,
                    MovementStates.ConsumingPotion,
                    MovementStates.LedgeHanging,
                    MovementStates.LedgeClimbing,
                };
            }
        }

        /// <summary> 중력으로 JumpHeight까지 오르는 데 필요한 세로 속도 </summary>
        private float JumpForce
        {
            // From v² = 2gh: with JumpHeight 3 and gravity -30 the force is sqrt(2·3·30) ≈ 13.42.
            // Abs makes the result the same whichever sign gravity is stored with.
            get
            {
                float gravity = Mathf.Abs(Controller.Parameters.Gravity);
                return Mathf.Sqrt(2f * JumpHeight * gravity);
            }
        }

        #region Initialization

        public override void Initialization()
        {
            base.Initialization();

            _horizontalMovement = GetComponent<TSCharacterHorizontalMovement>();
            ResetNumberOfJumps();
            ResetDoubleJump();
        }

        protected override void InitializeAnimatorParameters()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_JUMPING_PARAMETER_NAME, out _jumpingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_DOUBLE_JUMPING_PARAMETER_NAME, out _doubleJumpingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
        }

        #endregion

        #region Input

        protected override void HandleInput()
        {
            TSInputButton jumpButton = Singleton<TSInputManager>.Instance.JumpButton;
            // ButtonDown fires once per press, so holding the button gives one jump; a second
            // press in the air uses the next remaining jump.
            if (jumpButton != null && jumpButton.CheckState(ButtonStates.ButtonDown))
            {
                JumpStart(JumpTypes.PlayerInput);
            }
        }

        #endregion

        #region Jump

        /// <summary>
        /// 점프합니다. PlayerInput과 Attack은 제자리에서 위로, Track은 목표 쪽으로 TrackJumpSpeed만큼 가로로도 뜁니다.
        /// 남은 점프 횟수가 없거나 능력이 허가되지 않으면 뛰지 않습니다.
        /// </summary>
        public void JumpStart(JumpTypes jumpType)
        {
            if (!TryJump())
            {
                return;
            }

            LogInfo("점프합니다. {0}", jumpType);

            if (jumpType == JumpTypes.Track)
            {
                // The horizontal force is set once and held by the lock until landing, where
                // ProcessAbility zeroes it.
                float direction = GetDirectionToTarget();
                LockHorizontalMovement();
                Controller.SetHorizontalForce(direction * TrackJumpSpeed);
            }

            Jump(JumpForce);
        }

        /// <summary>
        /// 목표 위치에 떨어지도록 포물선으로 점프합니다. 목표가 없으면 제자리에서 뜁니다.
        /// </summary>
        public void PointJump()
        {
            if (!TryJump())
            {
                return;
            }

            float verticalForce = JumpForce;
            // Example with gravity 30, JumpHeight 3 and the target 4 right and 1 up: apex is
            // max(3, 1.5) = 3, force ≈ 13.42, rise ≈ 0.447 s, fall sqrt(2·2/30) ≈ 0.365 s, air ≈
            // 0.812 s, horizontal ≈ 4.93. The +0.5 keeps the apex above a high target, so the fall
            // time stays positive.
            if (Owner.Target != null)
            {
                float gravity = Mathf.Abs(Controller.Parameters.Gravity);
                Vector3 targetPosition = Owner.Target.position;
                float deltaX = targetPosition.x - Owner.position.x;
                float deltaY = targetPosition.y - Owner.position.y;

                // 목표가 점프 높이보다 높으면 목표 높이까지 오르도록 세로 힘을 키웁니다.
                float apexHeight = Mathf.Max(JumpHeight, deltaY + 0.5f);
                verticalForce = Mathf.Sqrt(2f * apexHeight * gravity);

                // 오르는 시간 + 꼭대기에서 목표 높이까지 떨어지는 시간
                float riseTime = verticalForce / gravity;
                float fallTime = Mathf.Sqrt(2f * (apexHeight - deltaY) / gravity);
                float airTime = riseTime + fallTime;

                LockHorizontalMovement();
                Controller.SetHorizontalForce(deltaX / airTime);

                // Turns to face the target only when the owner may flip and the target is clearly
                // left or right; a deltaX of about 0 leaves the facing unchanged.
                if (Owner.CanFlip && ((deltaX > 0f) != Owner.IsFacingRight) && !Mathf.Approximately(deltaX, 0f))
                {
                    Owner.Flip();
                }
            }

            LogInfo("목표 지점으로 점프합니다.");
            Jump(verticalForce);
        }

        private bool TryJump()
        {
            // Checked in order: missing owner or controller, ability not authorized, then no jumps
            // left.
            if (Owner == null || Controller == null)
            {
                return false;
            }

            if (!AbilityAuthorized)
            {
                return false;
            }

            if (NumberOfJumpsLeft <= 0)
            {
                return false;
            }

            return true;
        }

        private void Jump(float verticalForce)
        {
            // Grounded state is read before the force is applied. Any jump that starts in the air
            // counts as a double jump, including the first one after stepping off a ledge.
            bool isInAir = !Controller.State.IsGrounded;

            NumberOfJumpsLeft--;
            IsDoubleJumping = isInAir;

            // 사다리에서 뛰어내리면 사다리 능력이 상태 변화를 보고 중력을 되돌립니다.
            Controller.GravityActive(true);
            Controller.SetVerticalForce(verticalForce);
            // The Jumping movement state set here drives the Jumping animator bool in
            // UpdateAnimator.
            Owner.ChangeMovementState(MovementStates.Jumping);

            PlayAbilityStartFeedbacks();
        }

        private float GetDirectionToTarget()
        {
            if (Owner.Target != null)
            {
                // Equal x counts as the right side; with no target the current facing is used.
                return (Owner.Target.position.x >= Owner.position.x) ? 1f : -1f;
            }

            return Owner.IsFacingRight ? 1f : -1f;
        }

        private void LockHorizontalMovement()
        {
            if (_horizontalMovement != null)
            {
                _horizontalMovement.LockMovement(this);
                _isMovementLocked = true;
            }
        }

        private void UnlockHorizontalMovement()
        {
            if (_isMovementLocked && _horizontalMovement != null)
            {
                _horizontalMovement.UnlockMovement(this);
            }
            // Cleared in every case, so the landing path and ResetAbility can both call this
            // safely.
            _isMovementLocked = false;
        }

        public void ResetNumberOfJumps()
        {
            NumberOfJumpsLeft = NumberOfJumps;
        }

        public void ResetDoubleJump()
        {
            IsDoubleJumping = false;
        }

        #endregion

        #region Process

        public override void ProcessAbility()
        {
            base.ProcessAbility();

            if (Controller == null)
            {
                return;
            }

            // 위로 뜨는 힘이 남아 있는 동안(방금 뛴 프레임)은 바닥에 닿은 것으로 보지 않습니다.
            if (Controller.State.IsGrounded && Controller.Speed.y <= 0f)
            {
                if (NumberOfJumpsLeft != NumberOfJumps || IsDoubleJumping)
                {
                    ResetNumberOfJumps();
                    ResetDoubleJump();
                    StopStartFeedbacks();
                    PlayAbilityStopFeedbacks();
                }

                if (_isMovementLocked)
                {
                    // Zeroes the horizontal speed that a track or point jump set, then releases
                    // the lock, so the character stops sliding once it lands.
                    Controller.SetHorizontalForce(0f);
                    UnlockHorizontalMovement();
                }
            }
        }

        public override void ResetAbility()
        {
            base.ResetAbility();

            // Releases any jump lock and refills the jumps, then forces both animator bools off
            // instead of waiting for the next UpdateAnimator.
            UnlockHorizontalMovement();
            ResetNumberOfJumps();
            ResetDoubleJump();

            if (Animator != null && Owner != null)
            {
                TSAnimatorEx.UpdateAnimatorBool(Animator, _jumpingAnimationParameter, false, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
                TSAnimatorEx.UpdateAnimatorBool(Animator, _doubleJumpingAnimationParameter, false, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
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

            // Jumping follows the movement state rather than the jump count, so the bool goes off
            // as soon as another ability changes the state.
            TSAnimatorEx.UpdateAnimatorBool(Animator, _jumpingAnimationParameter, (_movement != null && _movement.CurrentState == MovementStates.Jumping), Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
            TSAnimatorEx.UpdateAnimatorBool(Animator, _doubleJumpingAnimationParameter, IsDoubleJumping, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
        }

        #endregion
    }
}
