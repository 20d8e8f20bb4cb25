/*
 * Moves a character for a time by the data of a ForceVelocityAsset. StartForceVelocity checks
 * priority and input, clones the data, picks a horizontal direction and an optional destination,
 * applies the locks and gravity the data asks for, then gives a one-time vertical start force.
 * Each frame ProcessAbility advances the clock, may re-aim once, checks the end conditions and
 * recomputes _currentForce, which LateProcessAbility then writes into the controller.
 * StopForceVelocity undoes only the settings that the start changed, using the lock flags, and
 * clears _data, which is null whenever nothing is in progress.
 */
using ObmeRix;
using ObmeRix.Data;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// 강제 이동(FV). ForceVelocityAsset의 데이터대로 일정 시간 캐릭터를 밀거나 목표 지점으로 옮깁니다.
    /// 진행 중인 강제 이동보다 우선순위가 낮은 강제 이동은 시작되지 않습니다.
    /// 힘은 다른 능력들이 처리된 뒤(LateProcessAbility)에 컨트롤러에 적용하므로, 가로 이동 능력이 정한 힘을 덮어쓰거나
    /// (IgnoreMovementByInputWhileForce가 거짓이면) 그 위에 더합니다.
    /// </summary>
    public class CharacterForceVelocity : CharacterAbility
    {
        #region Fields

        /// <summary>
        /// The clone made at start with Source set to the caller; ComparePriority and
        /// CurrentForceVelocityName read it, and it is null between moves.
        /// </summary>
        private ForceVelocityAssetData _data;
        private bool _isProcessing;
        /// <summary>
        /// _isRight is the caller's side and only mirrors the destination offset; _directionX
        /// starts from it but input or the destination may override it.
        /// </summary>
        private bool _isRight;
        private float _directionX;
        private float _elapsedTime;
        private bool _hasDestination;
        private Vector3 _destination;
        /// <summary>
        /// Guards the single re-aim after DelayTimeSetTargetPositionAgain.
        /// </summary>
        private bool _isDestinationRefreshed;
        /// <summary>
        /// Starts true when the move begins airborne; IsStopWhenGrounded needs it, so a move
        /// started on the ground does not end on its first frame.
        /// </summary>
        private bool _hasLeftGround;
        /// <summary>
        /// Goes false once ForceDuration has passed: no more force is written, while the move
        /// itself may go on until another end condition.
        /// </summary>
        private bool _isForceApplying;
        private Vector2 _currentForce;

        /// <summary>
        /// Each flag records a change that ApplyStartSettings actually made, so RestoreSettings
        /// undoes only that change.
        /// </summary>
        private bool _isMovementLocked;
        private bool _isFlipLocked;
        private bool _isInvincible;

        private TSCharacterHorizontalMovement _horizontalMovement;

        private const string ANIMATOR_FORCE_VELOCITY_PARAMETER_NAME = "ForceVelocity";
        private int _forceVelocityAnimationParameter;

        #endregion

        #region Properties

        public override Types Type
        {
            get { return Types.ForceVelocity; }
        }

        public override CharacterConditions[] BlockingConditionStates
        {
            get
            {
                // A new array is built on every read.
                return new CharacterConditions[]
                {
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
                    MovementStates.LedgeHanging,
                    MovementStates.LedgeClimbing,
                };
            }
        }

        /// <summary> 강제 이동이 진행 중이면 true </summary>
        public bool IsProcessing
        {
            get { return _isProcessing; }
        }

        /// <summary> 진행 중인 강제 이동의 이름. 진행 중이 아니면 None. </summary>
        public FVNames CurrentForceVelocityName
        {
            get { return _isProcessing && _data != null ? _data.Name : FVNames.None; }
        }

        #endregion

        #region Initialization

        public override void Initialization()
        {
            base.Initialization();

            _horizontalMovement = GetComponent<TSCharacterHorizontalMovement>();
        }

        protected override void InitializeAnimatorParameters()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            TSAnimatorEx.AddAnimatorParameterIfExists(Animator, ANIMATOR_FORCE_VELOCITY_PARAMETER_NAME, out _forceVelocityAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
        }

        #endregion

        #region Start & Stop

        /// <summary>
        /// priority가 진행 중인 강제 이동의 우선순위 이상이면 true. 진행 중이 아니면 항상 true.
        /// </summary>
        public bool ComparePriority(int priority)
        {
            if (!_isProcessing || _data == null)
            {
                return true;
            }

            return priority >= _data.Priority;
        }

        /// <summary>
        /// 강제 이동을 시작합니다. isRight는 가로로 미는 방향(참이면 오른쪽)이며, 목표 지점이 있는 강제 이동은 목표 쪽으로 움직입니다.
        /// </summary>
        public void StartForceVelocity(ForceVelocityAsset asset, bool isRight, object source)
        {
            if (asset == null || asset.Data == null)
            {
                return;
            }

            if (Owner == null || Controller == null || !AbilityAuthorized)
            {
                return;
            }

            ForceVelocityAssetData data = asset.Data;
            if (!ComparePriority(data.Priority))
            {
                LogWarning("강제 이동({0})의 우선순위가 진행 중인 강제 이동({1})보다 낮습니다.", data.Name, CurrentForceVelocityName);
                return;
            }

            // A player move that needs horizontal input is dropped while the input is under the
            // threshold; a non-player owner skips this check.
            if (data.IsRequireHorizontalInput && Owner.IsPlayer && Mathf.Abs(_horizontalInput) < TSInputManager.ThresholdCharacter.x)
            {
                return;
            }

            // Stopping first restores the old move's settings and plays its stop feedbacks before
            // the new move takes over.
            if (_isProcessing)
            {
                StopForceVelocity();
            }

            LogInfo("강제 이동({0})을 시작합니다.", data.Name);

            _data = data.Clone();
            _data.Source = source;
            _isRight = isRight;
            _directionX = isRight ? 1f : -1f;
            if (_data.ApplyDirectionXByHorizontalInput && Mathf.Abs(_horizontalInput) >= TSInputManager.ThresholdCharacter.x)
            {
                _directionX = Mathf.Sign(_horizontalInput);
            }

            _elapsedTime = 0f;
            _currentForce = Vector2.zero;
            _hasLeftGround = !Controller.State.IsGrounded;
            _isDestinationRefreshed = false;
            _isProcessing = true;
            _isForceApplying = true;

            RefreshDestination();
            // A destination decides the direction over isRight and input. The Approximately check
            // keeps the earlier direction when the destination is straight above or below, since
            // Mathf.Sign(0) gives 1.
            if (_hasDestination && !Mathf.Approximately(_destination.x, Owner.position.x))
            {
                _directionX = Mathf.Sign(_destination.x - Owner.position.x);
            }

            // Settings come before the start force because ApplyStartForce reads
            // Controller.IsGravityActive, which ApplyStartSettings sets.
            ApplyStartSettings();
            ApplyFace(_data.FaceOnStart);
            ApplyStartForce();

            PlayAbilityStartFeedbacks();
        }

        /// <summary> 진행 중인 강제 이동을 멈춥니다. </summary>
        public void StopForceVelocity()
        {
            if (!_isProcessing)
            {
                return;
            }

            LogInfo("강제 이동({0})을 멈춥니다.", CurrentForceVelocityName);

            // Kept in a local because the stop steps below still read the data, and _data is
            // cleared at the end.
            ForceVelocityAssetData data = _data;
            _isProcessing = false;
            _isForceApplying = false;
            _currentForce = Vector2.zero;

            RestoreSettings();

            if (data.IsResetVelocityOnStop)
            {
                Controller.ResetForce();
            }

            // A grab is ended only when the character is in the Grabbed condition at stop time.
            if (data.IsStopGrabOnStop && _condition != null && _condition.CurrentState == CharacterConditions.Grabbed)
            {
                Owner.ChangeConditionState(CharacterConditions.Normal);
            }

            if (data.VFXOnStop != null)
            {
                Instantiate(data.VFXOnStop, Owner.position, Quaternion.identity);
            }

            ApplyFace(data.FaceOnEnd);

            StopStartFeedbacks();
            PlayAbilityStopFeedbacks();

            _data = null;
        }

        /// <summary> 진행 중인 강제 이동이 forceVelocityName일 때만 멈춥니다. </summary>
        public void StopForceVelocity(FVNames forceVelocityName)
        {
            if (CurrentForceVelocityName == forceVelocityName)
            {
                StopForceVelocity();
            }
        }

        private void ApplyStartSettings()
        {
            // Without a horizontal movement ability the lock is skipped and its flag stays false.
            if (_data.IgnoreMovementByInputWhileForce && _horizontalMovement != null)
            {
                _horizontalMovement.LockMovement(this);
                _isMovementLocked = true;
            }

            if (_data.IgnoreFlipWhileForce)
            {
                Owner.CanFlip = false;
                _isFlipLocked = true;
            }

            if (_data.InvincibleWhileFV && Vital != null && Vital.Life != null)
            {
                Vital.Life.SetTemporarilyInvulnerable(this);
                _isInvincible = true;
            }

            bool ignoreGravity = _data.FlyingCharacterIgnoreGravity && Owner.Fly != null;
            // Gravity is off for Linear motion, for a flying owner with
            // FlyingCharacterIgnoreGravity, and for a non-jump move without ApplyGravity. Example:
            // a Physics move with ApplyGravity false and JumpHeight 0 has no gravity, but with
            // JumpHeight 2 gravity stays on so the jump comes down.
            if (_data.Motion == FVMotions.Linear || ignoreGravity || (!_data.ApplyGravity && _data.Motion != FVMotions.Jump && _data.JumpHeight <= 0f))
            {
                Controller.GravityActive(false);
            }
            else
            {
                Controller.GravityActive(true);
                Controller.SetGravityMultiplier(_data.GravityMultiplier);
            }
        }

        private void RestoreSettings()
        {
            if (_isMovementLocked && _horizontalMovement != null)
            {
                _horizontalMovement.UnlockMovement(this);
            }
            _isMovementLocked = false;

            if (_isFlipLocked && Owner != null)
            {
                Owner.CanFlip = true;
            }
            _isFlipLocked = false;

            if (_isInvincible && Vital != null && Vital.Life != null)
            {
                Vital.Life.ResetTemporarilyInvulnerable(this);
            }
            _isInvincible = false;

            // Gravity is always turned back on with its default multiplier, even when the start
            // never turned it off.
            if (Controller != null)
            {
                Controller.GravityActive(true);
                Controller.ResetGravityMultiplier();
            }
        }

        /// <summary> 시작할 때 한 번 주는 세로 힘 (중력을 받는 강제 이동과 점프) </summary>
        private void ApplyStartForce()
        {
            // Gravity magnitude after the move's multiplier; Abs makes the sign of Gravity
            // irrelevant to the square roots below.
            float gravity = Mathf.Abs(Controller.Parameters.Gravity * _data.GravityMultiplier);

            if (_data.Motion == FVMotions.Jump || _data.JumpHeight > 0f)
            {
                // The 0.1 floor lets a Jump motion with JumpHeight 0 still rise.
                float jumpHeight = Mathf.Max(_data.JumpHeight, 0.1f);
                // The launch speed that peaks at jumpHeight, v = sqrt(2hg): with h 2 and g 30, v
                // is about 10.95.
                float verticalForce = Mathf.Sqrt(2f * jumpHeight * gravity);
                Controller.SetVerticalForce(verticalForce);

                if (_data.Motion == FVMotions.Jump && _hasDestination && gravity > 0f)
                {
                    // 꼭대기까지 오르는 시간과 목표 높이까지 떨어지는 시간 동안 가로 거리를 갑니다.
                    float deltaY = _destination.y - Owner.position.y;
                    // The apex is kept at least 0.1 above the destination, so the fall term below
                    // never takes the root of a negative.
                    float apex = Mathf.Max(jumpHeight, deltaY + 0.1f);
                    verticalForce = Mathf.Sqrt(2f * apex * gravity);
                    // Rise time v/g plus fall time from the apex to the destination height. With
                    // jumpHeight 2, deltaY 0 and g 30: 0.365 + 0.365 = 0.73 s, so a destination 5
                    // units right gives a horizontal force of about 6.85.
                    float airTime = (verticalForce / gravity) + Mathf.Sqrt(2f * (apex - deltaY) / gravity);
                    Controller.SetVerticalForce(verticalForce);
                    _currentForce.x = (_destination.x - Owner.position.x) / airTime;
                }
                return;
            }

            // A gravity move gets ForceY once here, scaled by the curve at time 0; without gravity
            // ForceY is written every frame by LateProcessAbility instead.
            if (Controller.IsGravityActive)
            {
                Controller.SetVerticalForce(_data.ForceY * EvaluateCurve());
            }
        }

        #endregion

        #region Process

        public override void ProcessAbility()
        {
            base.ProcessAbility();

            if (!_isProcessing)
            {
                return;
            }

            // Losing authorization ends the move rather than pausing it.
            if (!AbilityAuthorized)
            {
                StopForceVelocity();
                return;
            }

            // Scaled game time, so a change of Time.timeScale stretches or shrinks the move and
            // its curve.
            _elapsedTime += Time.deltaTime;

            if (!Controller.State.IsGrounded)
            {
                _hasLeftGround = true;
            }

            if (!_isDestinationRefreshed && _data.DelayTimeSetTargetPositionAgain > 0f && _elapsedTime >= _data.DelayTimeSetTargetPositionAgain)
            {
                _isDestinationRefreshed = true;
                RefreshDestination();
            }

            // Stop conditions are checked before the force is recomputed, so a stopped move leaves
            // no force for this frame.
            if (CheckStopConditions())
            {
                StopForceVelocity();
                return;
            }

            ComputeForce();
            ApplyFace(_data.FaceWhileMove);
        }

        /// <summary> 다른 능력들이 힘을 정한 뒤에 강제 이동의 힘을 적용합니다. </summary>
        public override void LateProcessAbility()
        {
            base.LateProcessAbility();

            if (!_isProcessing || !_isForceApplying)
            {
                return;
            }

            // When input is not ignored, the horizontal movement ability's force is added, letting
            // the player steer on top of the push.
            float forceX = _currentForce.x;
            if (!_data.IgnoreMovementByInputWhileForce && _horizontalMovement != null)
            {
                forceX += _horizontalMovement.HorizontalMovementForce;
            }
            Controller.SetHorizontalForce(forceX);

            // With gravity on, the vertical speed is left to the controller so the start force
            // arcs naturally.
            if (!Controller.IsGravityActive)
            {
                Controller.SetVerticalForce(_currentForce.y);
            }
        }

        private bool CheckStopConditions()
        {
            bool hasEndCondition = _data.IsStopWhenGrounded || _data.IsStopOnArrive || _data.IsStopOnArriveX;

            if (_elapsedTime >= _data.ForceDuration)
            {
                // 유지 시간이 지나면 힘은 더 주지 않고, 다른 종료 조건이 없거나 시간 종료 조건이면 끝냅니다.
                _isForceApplying = false;
                if (_data.IsStopAtEndOfDuration || !hasEndCondition)
                {
                    return true;
                }
            }

            // Speed.y at or below 0 keeps a frame that still rises from counting as a landing.
            if (_data.IsStopWhenGrounded && _hasLeftGround && Controller.State.IsGrounded && Controller.Speed.y <= 0f)
            {
                return true;
            }

            if (_hasDestination)
            {
                Vector3 delta = _destination - Owner.position;
                // Arrival is measured in the XY plane only; z is ignored.
                if (_data.IsStopOnArrive && new Vector2(delta.x, delta.y).magnitude <= _data.ArriveDistance)
                {
                    return true;
                }
                if (_data.IsStopOnArriveX && Mathf.Abs(delta.x) <= _data.ArriveDistance)
                {
                    return true;
                }
            }

            if (_data.IsAvoidFalling && Controller.State.IsGrounded && Owner.CheckForwardHoles())
            {
                return true;
            }

            // These checks run only while force still applies. Example: ForceX 8 with a curve that
            // reaches 0 at 0.5 s ends the move at 0.5 s. Jump is excluded for X because its
            // horizontal force is fixed at start, and a JumpHeight excludes the Y check.
            if (_isForceApplying && _elapsedTime > 0f)
            {
                float factor = EvaluateCurve();
                if (_data.IsStopWhenForceXIsZero && Mathf.Approximately(_data.ForceX * factor, 0f) && _data.Motion != FVMotions.Jump)
                {
                    return true;
                }
                if (_data.IsStopWhenForceYIsZero && Mathf.Approximately(_data.ForceY * factor, 0f) && _data.JumpHeight <= 0f)
                {
                    return true;
                }
            }

            return false;
        }

        private void ComputeForce()
        {
            if (!_isForceApplying)
            {
                // Past ForceDuration the stored force is zeroed as well.
                _currentForce = Vector2.zero;
                return;
            }

            float factor = EvaluateCurve();

            switch (_data.Motion)
            {
                case FVMotions.Linear:
                    _currentForce = ComputeLinearForce(factor);
                    break;

                case FVMotions.Jump:
                    // 가로 힘은 시작할 때 정했고, 세로는 중력에 맡깁니다.
                    break;

                default:
                    _currentForce = ComputePhysicsForce(factor);
                    break;
            }
        }

        private Vector2 ComputePhysicsForce(float factor)
        {
            float forceX = _data.ForceX * factor * _directionX;
            // The push scales with the distance left and takes its sign from it. Example: ForceX
            // 2, factor 1, destination 3 units left and TargetToForce 0 (multiplier 1) give -6,
            // shrinking as the character closes in.
            if (_hasDestination && _data.IsApplyForceProportionalToDistanceFromTarget)
            {
                float multiplier = TSValueEx.IsZero(_data.TargetToForce) ? 1f : _data.TargetToForce;
                forceX = Mathf.Abs(_data.ForceX) * factor * (_destination.x - Owner.position.x) * multiplier;
            }

            return new Vector2(forceX, _data.ForceY * factor);
        }

        private Vector2 ComputeLinearForce(float factor)
        {
            if (!_hasDestination)
            {
                // Without a destination a linear move pushes along _directionX and ForceY.
                return new Vector2(Mathf.Abs(_data.ForceX) * factor * _directionX, _data.ForceY * factor);
            }

            Vector2 delta = _destination - Owner.position;
            float speed = Mathf.Abs(_data.ForceX) * factor;
            // With no speed set, the velocity is chosen to arrive when the duration ends. Example:
            // 4 units away, duration 1 s, 0.5 s elapsed gives a speed of 8; the deltaTime floor
            // keeps the divisor above zero after the duration has passed.
            if (TSValueEx.IsZero(speed))
            {
                // 속도가 없으면 남은 시간 동안 도착하도록 속도를 정합니다.
                float remainTime = Mathf.Max(_data.ForceDuration - _elapsedTime, Time.deltaTime);
                return delta / remainTime;
            }

            // Otherwise the character moves at constant speed along the straight line to the
            // destination.
            return delta.normalized * speed;
        }

        private float EvaluateCurve()
        {
            if (_data.ForceCurve == null || _data.ForceCurve.length == 0)
            {
                return 1f;
            }

            // The curve's x axis is seconds since the start.
            return _data.ForceCurve.Evaluate(_elapsedTime);
        }

        private void RefreshDestination()
        {
            // Reset on every refresh: with no target or group found there is no destination, and
            // the arrive checks are skipped.
            _hasDestination = false;

            switch (_data.Destination)
            {
                case FVDestinations.Target:
                    if (Owner.Target != null)
                    {
                        _destination = Owner.Target.position;
                        _hasDestination = true;
                    }
                    break;

                case FVDestinations.PositionGroup:
                    // The position group is looked up by the move's own name.
                    PositionGroup group = PositionGroupManager.Instance != null ? PositionGroupManager.Instance.Find(_data.Name) : null;
                    if (group != null)
                    {
                        _destination = group.GetPosition(Owner.position);
                        _hasDestination = true;
                    }
                    break;
            }

            if (!_hasDestination)
            {
                return;
            }

            Vector3 offset = _data.DestinationOffset;
            // The offset is mirrored by the caller's side, not by the direction input or the
            // destination may have chosen.
            offset.x *= _isRight ? 1f : -1f;
            _destination += offset;

            if (_data.IgnoreTargetOfPositionY)
            {
                _destination.y = Owner.position.y;
            }
        }

        private void ApplyFace(FaceTypes faceType)
        {
            switch (faceType)
            {
                case FaceTypes.FaceTarget:
                    Owner.FaceToTarget();
                    break;
                case FaceTypes.UnfaceTarget:
                    Owner.UnfaceTarget();
                    break;
                case FaceTypes.FaceDestination:
                    if (_hasDestination)
                    {
                        Owner.Face(_destination);
                    }
                    break;
                case FaceTypes.UnfaceDestination:
                    if (_hasDestination)
                    {
                        // Faces away by mirroring the destination through the owner's position.
                        Owner.Face(Owner.position + (Owner.position - _destination));
                    }
                    break;
                case FaceTypes.InputHorizontal:
                    // Input inside the threshold leaves the facing unchanged.
                    if (_horizontalInput > TSInputManager.ThresholdCharacter.x)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Right);
                    }
                    else if (_horizontalInput < -TSInputManager.ThresholdCharacter.x)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Left);
                    }
                    break;
            }
        }

        /// <summary>
        /// Death ends the move and restores its settings.
        /// </summary>
        protected override void OnDeath()
        {
            base.OnDeath();
            StopForceVelocity();
        }

        public override void ResetAbility()
        {
            base.ResetAbility();
            StopForceVelocity();
        }

        #endregion

        #region Animator

        public override void UpdateAnimator()
        {
            if (Animator == null || Owner == null)
            {
                return;
            }

            // The animator bool mirrors whether a move is in progress, not whether force is still
            // being applied.
            TSAnimatorEx.UpdateAnimatorBool(Animator, _forceVelocityAnimationParameter, _isProcessing, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
        }

        #endregion
    }
}
