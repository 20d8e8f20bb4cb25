/*
 * Runs a character dash ability. StartDash checks DashAuthorized and DashConditions, then
 * InitiateDash records the start point, time and frame, sets the cooldown, uses up a dash charge
 * and computes a normalized direction. It then launches the ProcessDash coroutine, which calls
 * Dashing every frame until a distance, duration, collision, wall, hole or exact-distance limit
 * ends it. StopDash then restores gravity, slope angle, collider size, invulnerability and
 * movement state. ProcessAbility runs every frame: it keeps gravity off while dashing, catches
 * dashes that ended without StopDash, and refills charges through the Grounded or Time method.
 */
using System;
using System.Collections;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Data.Character;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;



namespace ObmeRix
{
	public class CharacterDash : CharacterAbility
	{
        /// <summary>
        /// Picks how HandleAmountOfDashesLeft refills charges: Grounded refills once the controller
        /// is grounded, and Time refills once more than SuccessiveDashResetDuration seconds have
        /// passed since the last dash.
        /// </summary>
        public enum SuccessiveDashResetMethods
        {
            Grounded,
            Time,
        }

        #region Variables

        /// <summary>
        /// Used for the priority check in DashConditions and stopped when a dash begins.
        /// AutoGetComponents fills it from the same GameObject, and it may be null, which skips
        /// both uses.
        /// </summary>
        public CharacterForceVelocity ForceVelocity;
        [Tooltip("대시에 방향을 적용하는 데 필요한 최소 입력량")]
        public float MinimumInputThreshold = 0.1f;
        /// <summary>
        /// Sampled at the elapsed dash seconds and multiplied by Force to give each frame's speed.
        /// For example, Force 20 with a curve value of 0.5 at 0.1s gives a speed of 10.
        /// </summary>
        public AnimationCurve ForceFactor;

        [Tooltip("이것이 사실이면 대시 중에는 중력을 취소합니다")]
        public bool CancelGravityWhileDashing = false;
        public bool StickToSlopes = false;
        [Tooltip("이것이 사실이면 대시 종료시 힘이 재설정됩니다 (관성 죽이기)")]
        public bool ResetForcesOnExit = false;
        [Tooltip("이것이 사실이라면 캐릭터는 대시와 대시의 반대 방향을 향할 때 뒤집힐 것입니다.")]
        public bool FlipCharacterIfNeeded = true;
        [Tooltip("이것이 사실이면 정확한 거리와 일치하도록 출구에서 위치가 강제됩니다.")]
        public bool ForceExactDistance = false;
        [Tooltip("이것이 사실이라면 캐릭터가 이미 접지된 상태에서 땅으로 대시하는 것을 방지합니다.")]
        public bool AutoCorrectTrajectory = true;
        [Tooltip("우리가 왼쪽이나 오른쪽(벽, 경사면)에 있는 무언가와 충돌하면 대시를 멈추고 그렇지 않으면 수평 힘을 가합니다")]
        public bool StopDashingOnCollide = false;
        [Tooltip("대시중에 낭떨어지를 검사해 맞다면 대시를 멈추고 그렇지 않으면 수평 힘을 가합니다")]
        public bool StopDashingOnHoles = false;
        [Tooltip("대시중에 벽을 검사해 맞다면 대시를 멈춥니다.")]
        public bool AvoidWall = false;
        public bool SwitchAnimatorLayerWeight = false;
        /// <summary>
        /// Compared against ForceVelocity's current priority. If ComparePriority returns false, the
        /// dash is refused.
        /// </summary>
        public int Priority;
        /// <summary>
        /// The loop stops at whichever comes first, Duration seconds of dashing or Distance units
        /// of straight-line travel from the start point.
        /// </summary>
        public float Duration;
        public float Distance;
        public float Force;
        /// <summary>
        /// Applied only on the branches of Dashing that keep gravity on. StopDash resets it.
        /// </summary>
        public float GravityMultiplier;
        [Tooltip("대시의 조준 속성")]
        public TSAim Aim;
        [Tooltip("대시 지연시간(초)")]
        public float DashDelayTime = 0f;

        [Tooltip("대시를 무한대로 수행할 수 있는지 여부")]
        public bool LimitedDashes = false;
        [Tooltip("대시가 무한하지 않은 경우에만 캐릭터가 수행할 수 있는 연속 대시의 양")]
        public int SuccessiveDashAmount = 1;
        [Tooltip("대시가 무한하지 않은 경우에만 남은 대시의 양(런타임 값만 해당)")]
        public int SuccessiveDashesLeft = 1;
        [Tooltip("대시가 무한하지 않은 경우에만 남은 대시 수를 재설정하는 데 사용되는 방법")]
        public SuccessiveDashResetMethods SuccessiveDashResetMethod = SuccessiveDashResetMethods.Grounded;
        [Tooltip("시간 재설정 모드에 있을 때 대시가 무한하지 않은 경우에만 남은 대시 수가 재설정된 후 지속 시간(초)")]
        public float SuccessiveDashResetDuration = 2f;
        [Tooltip("2개의 대시 사이의 재사용 대기시간(초)")]
        public float DashCooldown = 1f;
        [Tooltip("이것이 사실이라면 대시가 진행되는 동안 이 캐릭터는 어떠한 피해도 받지 않습니다.")]
        public bool InvincibleWhileDashing = false;


        public bool ResizeColliderWhenDasing;
        public Vector2 DasingBoxColliderSize = new Vector2(1f, 1f);


        /// <summary>
        /// Time.time after which the next dash may start. It starts at 0, so the first dash passes
        /// the cooldown check.
        /// </summary>
        protected float _cooldownTimeStamp = 0f;
        protected float _startTime;
        protected Vector2 _initialPosition;
        protected Vector2 _dashDirection;
        protected float _distanceTraveled;
        protected float _elapsedTimeTraveled;
        /// <summary>
        /// MaximumSlopeAngle captured at dash start and written back afterwards. A zero value is
        /// treated as nothing to restore.
        /// </summary>
        protected float _slopeAngleSave;
        protected Coroutine _dashCoroutine;

        protected TSCharacterDive _characterDive;

        protected bool _shouldKeepDashing = true;
        /// <summary>
        /// False from InitiateDash until StopDash or ProcessAbility notices the dash is over. It
        /// lets ProcessAbility detect the state leaving Dashing without StopDash.
        /// </summary>
        protected bool _dashEndedNaturally = true;
        /// <summary>
        /// Time of the last InitiateDash. Both the refill wait and the Time reset method measure
        /// from it.
        /// </summary>
        protected float _lastDashAt;
        protected float _averageDistancePerFrame;
        protected int _startFrame;

        protected const string _dashingAnimationParameterName = "Dashing";
        protected int _dashingAnimationParameter;
        #endregion


        /// <summary> Type : CharacterAbility </summary>
        public override CharacterAbility.Types Type
        {
            get { return CharacterAbility.Types.Dash; }
        }

        /// <summary>
        /// True while the cooldown set in InitiateDash has not yet passed.
        /// </summary>
        public bool IsCooldowning => _cooldownTimeStamp > Time.time;
        public override CharacterConditions[] BlockingConditionStates
        {
            // Each get builds a new array.
            get { return (new CharacterConditions[] { CharacterConditions.Frozen, CharacterConditions.Stunned, CharacterConditions.Grabbed, CharacterConditions.Dead }); }
        }
        public override MovementStates[] BlockingMovementStates
        {
            get { return (new MovementStates[] { MovementStates.ConsumingPotion, MovementStates.LadderClimbed, MovementStates.LadderClimbing, MovementStates.LedgeClimbing, MovementStates.LedgeHanging }); }
        }

        #region Initialization

        public override void AutoGetComponents()
		{
            ForceVelocity = GetComponent<CharacterForceVelocity>();

        }

        public override void Initialization()
        {
            base.Initialization();
            LogInfo("캐릭터 대시 능력을 초기화합니다. 남은 연속 대시 횟수를 설정합니다. {0}", SuccessiveDashAmount);

            // Optional. DashAuthorized checks for null before reading it.
            _characterDive = GetComponent<TSCharacterDive>();

            // Starts every character with a full set of charges.
            SuccessiveDashesLeft = SuccessiveDashAmount;
        }
        #endregion

        #region Update

        public override void ProcessAbility()
        {
            base.ProcessAbility();

            // Repeats the gravity shutoff every frame, so nothing else can turn gravity back on
            // mid-dash.
            if (CancelGravityWhileDashing && (_movement.CurrentState == MovementStates.Dashing))
            {
                Controller.GravityActive(false);
            }

            // Runs only when the flag is still false but the state is no longer Dashing, meaning
            // other code changed the state without going through StopDash. The slope angle is
            // restored here in that case.
            if (!_dashEndedNaturally && (_movement.CurrentState != MovementStates.Dashing))
            {
                _dashEndedNaturally = true;
                if (!TSValueEx.IsZero(_slopeAngleSave))
                {
                    Controller.Parameters.MaximumSlopeAngle = _slopeAngleSave;
                }
            }

            // Called every frame, so charges refill as soon as the conditions hold.
            HandleAmountOfDashesLeft();
        }

        #endregion


        #region Dash
        /// <summary> 대시 시작 </summary>
        public virtual void StartDash()
        {
            // 대시를 할 수 없는 경우.
            if (!DashAuthorized())
            {
                return;
            }

            // 대시 조건에 충족되지 않았다면.
            if (!DashConditions())
            {
                return;
            }

            // 대시를 한다.
            InitiateDash();
        }

        /// <summary> 대시를 할 수 있다면, True. </summary>
        public virtual bool DashConditions()
        {
            // 재사용 대기 시간이 남았을 경우.
            if (_cooldownTimeStamp > Time.time)
            {
                LogWarning("현재 대시는 재사용 대기중입니다.");
                return false;
            }

            // 남은 연속 대시 횟수가 없다면.
            if (SuccessiveDashesLeft <= 0)
            {
                LogWarning("대시 횟수가 남아 있지 않습니다.");
                return false;
            }

            // 현재 강제이동 우선순위보다 우선순위가 낮을 경우.
            if ((ForceVelocity != null) && (!ForceVelocity.ComparePriority(Priority)))
            {
                LogWarning("대시의 우선순위가 현재 강제이동보다 낮습니다.");
                return false;
            }

            return true;
        }

        /// <summary> 연속 사용 가능한 대시 수 처리 </summary>
        protected virtual void HandleAmountOfDashesLeft()
        {
            // 연속 가능 횟수가 최대치거나 대시 재사용 대기시간이 남아 있다면.
            if ((SuccessiveDashesLeft >= SuccessiveDashAmount) || ((Time.time - _lastDashAt) < DashCooldown))
            {
                return;
            }
            switch (SuccessiveDashResetMethod)
            {
                case SuccessiveDashResetMethods.Grounded:
                    if (Controller.State.IsGrounded)
                    {
                        SetSuccessiveDashesLeft(SuccessiveDashAmount);
                    }
                    break;
                case SuccessiveDashResetMethods.Time:
                    if ((Time.time - _lastDashAt) > SuccessiveDashResetDuration)
                    {
                        SetSuccessiveDashesLeft(SuccessiveDashAmount);
                    }
                    break;
            }
        }

        public virtual void SetSuccessiveDashesLeft(int newAmount)
        {
            SuccessiveDashesLeft = newAmount;
        }
        public virtual bool DashAuthorized()
        {
            if (!AbilityAuthorized)
            {
                return false;
            }

            // Refuses the dash when a dive ability is present, authorized and enabled, and
            // vertical input is held further down than the input manager's character threshold.
            if ((_characterDive != null)
                && (_characterDive.AbilityAuthorized)
                && (_characterDive.enabled)
                && Singleton<TSInputManager>.Instance != null
                && _verticalInput < -TSInputManager.ThresholdCharacter.y)
            {
                return false;
            }

            return true;
        }

        /// <summary> 대시를 시작합니다. </summary>
        public virtual void InitiateDash()
        {
            LogInfo("대시를 시작합니다");

            // Set first so that the ProcessDash loop, ProcessAbility and UpdateAnimator all see
            // Dashing from here on.
            Owner.ChangeMovementState(MovementStates.Dashing);

            if (ResizeColliderWhenDasing)
            {
                ResizeCollider();
            }

            // 대시 수행 전 연출을 수행한다..
            PlayAbilityStartFeedbacks();

            // 시간과 프레임 수를 저장한다.
            _startTime = Time.time;
            // TestForExactDistance divides by the frames since this point.
            _startFrame = Time.frameCount;
            // 대시 종료 처리
            _dashEndedNaturally = false;

            // 대시 시작 지점에 대한 값을 설정한다.
            _initialPosition = this.position;
            _distanceTraveled = 0f;
            _elapsedTimeTraveled = 0f;
            _shouldKeepDashing = true;
            // 대시 재사용 대기시간을 설정한다.
            _cooldownTimeStamp = Time.time + DashCooldown;

            // 대시 가능 횟수가 제한되었다면 남은 대시 수를 감소시킨다.
            _lastDashAt = Time.time;
            if (LimitedDashes)
            {
                SuccessiveDashesLeft--;
            }

            // 공격받지 않도록 일시적으로 무적화 한다.
            if (InvincibleWhileDashing)
            {
                // The ability passes itself as the key, and StopDash releases it with the same
                // key.
                Vital.Life.SetTemporarilyInvulnerable(this);  // 임시적 무적화.
            }

            // 경사 제한
            _slopeAngleSave = Controller.Parameters.MaximumSlopeAngle;
            // 캐릭터의 세로축 속도를 초기화한다.
            Controller.SlowFall(0f);
            // Clears vertical motion so a dash started mid-fall or mid-jump begins from zero
            // vertical speed.
            Controller.SetVerticalForce(0f);
            // The direction must exist before CheckFlipCharacter, which reads its x component.
            ComputeDashDirection();
            CheckFlipCharacter();
            if (SwitchAnimatorLayerWeight)
            {
                Owner.DisableAnimatorLayerWeight();
            }
            // Stops any running forced velocity so it does not compete with the dash force.
            ForceVelocity?.StopForceVelocity();
            _dashCoroutine = StartXCoroutine(ProcessDash());
        }

        /// <summary> 대시의 방향을 계산한다. </summary>
        protected virtual void ComputeDashDirection()
        {
            LogInfo("대시의 방향을 설정합니다.");

            // Only player characters copy live input into Aim; other characters keep whatever Aim
            // already holds.
            if ((Singleton<TSInputManager>.Instance != null) && Owner.IsPlayer)
            {
                Aim.PrimaryMovement = Singleton<TSInputManager>.Instance.PrimaryMovement;
            }
            Aim.CurrentPosition = this.position;
            _dashDirection = Aim.GetCurrentAim(Owner.IsFacingRight);
            // The correction runs before the threshold test. A grounded downward aim of (0,-1)
            // becomes (0,0), whose magnitude 0 is below 0.1, so the dash falls back to the facing
            // direction.
            CheckAutoCorrectTrajectory();
            // Example with threshold 0.1: an aim of (0.05,0) is too small, so the dash goes right
            // or left by facing, while (0.6,0.8) passes and stays (0.6,0.8) after normalizing.
            if (_dashDirection.magnitude < MinimumInputThreshold)
            {
                if (Owner.IsFacingRight)
                {
                    _dashDirection = Vector2.right;
                }
                else
                {
                    _dashDirection = Vector2.left;
                }
            }
            else
            {
                _dashDirection = _dashDirection.normalized;
            }
        }

        /// <summary> 접지 여부에 따라 대시 방향을 제어하여 캐릭터가 지면에서 대시되지 않도록합니다. </summary>
        protected virtual void CheckAutoCorrectTrajectory()
        {
            // 접지된 경우 Y축의 아래쪽으로 대시를 진행할 수 없도록 한다.
            if (AutoCorrectTrajectory && Controller.State.IsCollidingBelow)
            {
                // Only the downward part is removed. A diagonal down-right aim becomes a pure
                // horizontal one.
                if (_dashDirection.y < 0f)
                {
                    _dashDirection.y = 0f;
                }
            }
        }

        /// <summary> 필요한 경우 캐릭터를 뒤집습니다. </summary>
        protected virtual void CheckFlipCharacter()
        {
            // The 0.05 dead zone keeps near-vertical dashes from flipping the character.
            if (FlipCharacterIfNeeded && (Mathf.Abs(_dashDirection.x) > 0.05f))
            {
                if (Owner.IsFacingRight != (_dashDirection.x > 0))
                {
                    LogInfo("대시 중 캐릭터를 뒤집습니다.");
                    Owner.Flip();
                }
            }
        }

        /// <summary> 대시에 대한 주기적 처리 </summary>
        protected virtual IEnumerator ProcessDash()
        {
            // Exits before any force is applied. StopDash is not called on this path.
            if (AbilityAuthorized != true)
            {
                // 종료 시킨다
                yield break;
            }

            // 일단 즉시 캐릭터를 멈추게 하여 지금껏 축적된 모든 힘을 제거합니다.
            Controller.SetForce(Vector2.zero);

            if (DashDelayTime > 0f)
            {
                yield return new WaitForSeconds(DashDelayTime);
            }

            // TestForExactDistance is evaluated last, so it only runs, and may snap the position,
            // when every other limit still allows dashing.
            while ((_distanceTraveled < Distance)
                && (_elapsedTimeTraveled < Duration)
                && (_shouldKeepDashing)
                && (!Controller.State.TouchingLevelBounds)
                && (TestForExactDistance()))
            {
                // 대시가 벽에 막혔을때 대시를 종료한다.
                if (CheckForWall())
                {
                    Controller.ResetForce();
                    break;
                }
                // Leaves the loop if another ability has already changed the movement state.
                if (_movement.CurrentState != MovementStates.Dashing) { break; }

                // Straight-line distance from the start point, so a curved path counts only its
                // chord.
                _distanceTraveled = Vector3.Distance(_initialPosition, this.position);
                // Counts only loop frames, so DashDelayTime is not part of Duration and not part
                // of the ForceFactor time.
                _elapsedTimeTraveled += Time.deltaTime;

                if (StopDashingOnCollide)
                {
                    // 대시가 왼쪽, 오른쪽, 위쪽 또는 아래쪽의 물체에 닿았을 때 대시를 종료한다.
                    if ((Controller.State.IsCollidingLeft && _dashDirection.x < 0f)
                        || (Controller.State.IsCollidingRight && _dashDirection.x > 0f)
                        || (Controller.State.IsCollidingAbove && _dashDirection.y > 0f)
                        || (Controller.State.IsCollidingBelow && _dashDirection.y < 0f)
                        )
                    {
                        // Clearing this flag makes the loop condition fail on its next evaluation.
                        _shouldKeepDashing = false;
                        Controller.ResetForce();
                        yield return null;
                    }
                }

                // Hole detection also needs the owner's AvoidFalling flag. StopDash stops the
                // coroutine held in _dashCoroutine.
                if (StopDashingOnHoles && Owner.AvoidFalling && Owner.CheckForwardHoles())
                {
                    Controller.ResetForce();
                    StopDash();
                    yield return null;
                }

                Dashing();
                yield return null;
            }
            // 대시를 종료한다.
            StopDash();
        }

        /// <summary> 대시시킨다. </summary>
        protected void Dashing()
        {
            // Recomputed every frame, so the curve shapes the speed over the dash.
            var actualSpeed = Force * ForceFactor.Evaluate(_elapsedTimeTraveled);

            // The full 2D direction is applied with no gravity, so the dash can go straight up or
            // diagonally.
            if (CancelGravityWhileDashing)
            {
                // 중력을 무시한다.
                Controller.GravityActive(false);
                Controller.SetForce(_dashDirection * actualSpeed);
            }
            else
            {
                // Either contact with the ground or a nonzero lateral slope angle counts as being
                // on a surface.
                if (Controller.State.IsGrounded || (Controller.State.LateralSlopeAngle > 0f))
                {
                    // 땅에 닿아 있는 상태이거나 경사가 붙어 있는 상태라면			
                    if (StickToSlopes)
                    {
                        // X축으로의 이동을 적용하고 경사면에 연결되어 있는 것을 유지한다
                        Controller.GravityActive(false);
                        // The downward push of half the speed keeps the character pressed onto the
                        // slope. At speed 10 the force is (10·x, -5).
                        Controller.SetForce(new Vector2(_dashDirection.x * actualSpeed, -actualSpeed * 0.5f));
                    }
                    else
                    {
                        // 중력은 여전히 ​​적용되지만 추가 힘(경사를 더 오르지 않습니다.)			
                        Controller.GravityActive(true);
                        Controller.SetGravityMultiplier(GravityMultiplier);
                        Controller.SetForce(_dashDirection * actualSpeed);
                    }
                }
                else
                {
                    // 중력은 여전히 ​​적용되지만 추가 힘
                    Controller.GravityActive(true);
                    Controller.SetGravityMultiplier(GravityMultiplier);
                    // In the air only the horizontal force is set, and vertical motion is left to
                    // gravity.
                    Controller.SetHorizontalForce(_dashDirection.x * actualSpeed);
                }
            }
        }

        /// <summary> 과속에 대한 값 맞춤을 수행한다. </summary>
        protected virtual bool TestForExactDistance()
        {
            if (!ForceExactDistance)
            {
                return true;
            }

            // Counts frames since InitiateDash, including any delay frames. If no frame has passed
            // yet, the float division 0/0 gives NaN, the comparison below is false, and the dash
            // continues.
            int frameElapsed = Time.frameCount - _startFrame;
            _averageDistancePerFrame = _distanceTraveled / frameElapsed;

            // Example: 3 units over 10 frames gives 0.3 per frame. With Distance 3.2 the remaining
            // 0.2 is below 0.3, so the character snaps to start plus direction times 3.2 and the
            // loop ends.
            if (Distance - _distanceTraveled < _averageDistancePerFrame)
            {
                Controller.SetTransformPosition(_initialPosition + _dashDirection * Distance);
                return false;
            }

            return true;
        }

        /// <summary> 대시를 중지합니다. </summary>
        public virtual void StopDash()
        {
            LogInfo("대시를 종료합니다.");

            // Stops the loop, so calls from OnDeath, ResetAbility or hole detection end the dash
            // at once.
            StopXCoroutine(ref _dashCoroutine);
            _dashEndedNaturally = true;

            // 지속되고 있는 연출을 종료한다.
            StopStartFeedbacks();

            // 대시 종료 시 연출을 수행한다.
            PlayAbilityStopFeedbacks();

            // Resets the collider even when ResizeColliderWhenDasing is off.
            ResetColliderSize();

            if (InvincibleWhileDashing)
            {
                Vital.Life.ResetTemporarilyInvulnerable(this);   // 임시적 무적화 해제.
            }

            if (SwitchAnimatorLayerWeight)
            {
                Owner.SetupAnimatorLayerWeight();
            }

            if (!TSValueEx.IsZero(_slopeAngleSave))
            {
                // Writes both the default and the current parameters, so a later parameter reset
                // keeps the saved angle.
                Controller.DefaultParameters.MaximumSlopeAngle = _slopeAngleSave;
                Controller.Parameters.MaximumSlopeAngle = _slopeAngleSave;
            }

            // Gravity and the state are left alone when a ledge ability has taken over the
            // character.
            if (!_movement.Or(MovementStates.LedgeClimbing, MovementStates.LedgeHanging))
            {
                Controller.GravityActive(true);
                Controller.ResetGravityMultiplier();

                if (ResetForcesOnExit)
                {
                    Controller.SetForce(Vector2.zero);
                }

                // Changes the state only if it is still Dashing. A grounded character becomes
                // Idle; otherwise the state before the dash is restored.
                if (_movement.CurrentState == MovementStates.Dashing)
                {
                    if (Controller.State.IsGrounded)
                    {
                        Owner.ChangeMovementState(MovementStates.Idle);
                    }
                    else
                    {
                        _movement.RestorePreviousState();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the facing side rather than _dashDirection, so a vertical dash against a wall on
        /// the facing side also stops.
        /// </summary>
        private bool CheckForWall()
        {
            if (AvoidWall == true)
            {
                // 캐릭터가 오른쪽을 바라보고 있다면.
                if (Owner.IsFacingRight)
                {
                    if (Owner.Controller.State.IsCollidingRight == true)
                    {
                        return true;
                    }
                }
                // 반대라면.
                else
                {
                    if (Owner.Controller.State.IsCollidingLeft == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary> 충돌체 크기를 재조정한다. </summary>
        private void ResizeCollider()
        {
            if (Controller != null)
            {
                Controller.ResizeCollider(DasingBoxColliderSize, updateNow: true);
                // Schedules a ray rebuild after a delay of Time.fixedDeltaTime, following the
                // collider change.
                CoroutineNextTimer(Time.fixedDeltaTime, RecalculateRays);
            }
        }
        /// <summary> 충돌체 크기를 초기화한다. </summary>
        private void ResetColliderSize()
        {
            if (Controller != null)
            {
                Controller.ResetColliderSize();
                CoroutineNextTimer(Time.fixedDeltaTime, RecalculateRays);
            }
        }

        /// <summary> 레이를 다시 계산한다. </summary>
        private void RecalculateRays()
        {
            if (Owner != null)
            {
                Owner.RecalculateRays();
            }
        }

        #endregion


        #region Animation

        /// <summary> 모든 애니메이터 파라미터의 초기화 절차. </summary>
        protected override void InitializeAnimatorParameters()
        {
            if (Animator == null) { return; }

            // Caches the parameter hash in _dashingAnimationParameter for UpdateAnimator and
            // ResetAbility.
            Animator.AddAnimatorParameterIfExists(_dashingAnimationParameterName, out _dashingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
        }

        /// <summary> 애니메이터를 업데이트 합니다. </summary>
        public override void UpdateAnimator()
        {
            if (Animator == null) { return; }

            // The Dashing bool follows the movement state directly, so it is true during the delay
            // as well.
            Animator.UpdateAnimatorBool(_dashingAnimationParameter, (_movement.CurrentState == MovementStates.Dashing), Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
        }
        #endregion

        #region Reset

        protected override void OnDeath()
		{
            base.OnDeath();
            // Ends any dash in progress, releasing invulnerability and restoring gravity.
            StopDash();
		}

		/// <summary> 이 명령은 이 대시 능력의 실행을 재설정합니다. </summary>
		public override void ResetAbility()
		{
			base.ResetAbility();
			// The dash is stopped only for characters in the Normal condition.
			if (_condition.CurrentState == CharacterConditions.Normal)
			{
				StopDash();
			}
            if ((Animator != null) && (Owner.PerformAnimatorSanityChecks))
            {
                // Clears the Dashing bool through UpdateAnimatorBool when the owner's parameter
                // list does not contain the cached hash.
                if (!Owner.AnimatorParameters.Contains(_dashingAnimationParameter))
                {
                    Animator.UpdateAnimatorBool(_dashingAnimationParameter, false, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
                }
            }
        }
        #endregion
    }
}
