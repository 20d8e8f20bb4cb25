/*
 * Walks the owner back and forth between a left and a right bound around a centre X. Each frame it
 * checks walls, ledges, arrival and elapsed patrol time. State entry builds the bounds and picks a
 * target; Patrol then drives horizontal movement toward that target. When a patrol period runs
 * out, the action either waits a set time or picks a new target at once. Bounds can shrink when a
 * wall is hit, and the owner can optionally be hidden and made invulnerable while in this state.
 */
using DG.Tweening;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI {
    public class AIActionPatrolOnGround : AIAction {
        /// <summary>
        /// Distance to the target below which it counts as reached and the opposite bound is
        /// chosen.
        /// </summary>
        public float MinimumDistance = 0.5f;
        public float PatrolDuration = 3.0f;
        /// <summary>
        /// Together with PatrolDuration, this sets the range for a random patrol period; see
        /// RefreshPatrolDuration.
        /// </summary>
        public float PatrolMaxDuration = 3.0f;
        public float MovementSpeedMultiplier = 1.0f;
        public TSCharacterHorizontalMovement HorizontalMovementAbility;
        /// <summary>
        /// Both extents are distances measured from _boundsCenterX, not world coordinates.
        /// </summary>
        public float BoundsExtentsLeft;
        public float BoundsExtentsRight;
        public float PatrolWaitTime;
        public bool UseWaitAnimation;
        public bool IgnoreSetTarget;
        public bool IgnoreRefreshBoundaryPoint;
        public bool UseHide;

        private Vector3 _boundsLeft;
        private Vector3 _boundsRight;
        private float _boundsCenterX;
        /// <summary>
        /// Zero means no target has been picked yet. OnExitState resets it so that the next entry
        /// chooses a random side.
        /// </summary>
        private Vector3 _targetPosition;
        private Vector2 _direction;
        private float _distanceToTarget;
        private Vector3 _holeDetectionOffset = new Vector3(0f, 0.1f, 0f);
        private const float HOLE_DETECTION_RAYCAST_LENGTH = 0.5f;
        private Vector2 _raycastOrigin;
        private RaycastHit2D _raycastHit2D;
        private float _startTime;
        private bool _isWaiting;
        /// <summary>
        /// Patrol time actually used for the current period, drawn in RefreshPatrolDuration; zero
        /// or less disables the timed wait.
        /// </summary>
        private float _patrolDuration;

        #region Auto -

        public override void AutoGetComponents() {
            HorizontalMovementAbility = this.FindFirstParentComponent<TSCharacterHorizontalMovement>();
        }

        public override void AutoNaming() {
        }

        #endregion

        public override void Initialization() {
            base.Initialization();
            // The patrol area is centred on where the action stands at initialization unless
            // RefreshBoundary moves it later.
            _boundsCenterX = position.x;
        }

        public override void PerformAction() {
            // A blocked patrol, from waiting, having a target or a disabling condition, also
            // clears horizontal movement so the owner does not keep walking.
            if (TryPatrol()) {
                Patrol();
            } else {
                ResetHorizontralMove();
                return;
            }
        }

        /// <summary>
        /// Changes the centre and extents together, then rebuilds the bound points and immediately
        /// picks a new target from them.
        /// </summary>
        public void RefreshBoundary(float boundsCenterX, float boundsLeft, float boundsRight) {
            _boundsCenterX = boundsCenterX;
            BoundsExtentsLeft = boundsLeft;
            BoundsExtentsRight = boundsRight;
            EstablishBounds();
            RefreshTargetPosition();
        }

        private bool TryPatrol() {
            if (_isWaiting) {
                return false;
            }

            if (Owner == null) {
                return false;
            }

            // By default, having a target pauses patrolling. IgnoreSetTarget lets it continue
            // regardless.
            if (!IgnoreSetTarget) {
                if (Owner.Target != null) {
                    return false;
                }
            }

            CharacterConditions characterState = Owner.ConditionState.CurrentState;
            switch (characterState) {
                case CharacterConditions.Frozen:
                case CharacterConditions.Stunned:
                case CharacterConditions.DisableOnDying:
                case CharacterConditions.Dead:
                    return false;
                default:
                    break;
            }

            return true;
        }

        private void Patrol() {
            // The checks are exclusive and run in priority order: wall, then hole, then arrival,
            // then timeout. Only the timeout branch skips SetHorizontralMove.
            if (CheckForWalls()) {
                if (IgnoreRefreshBoundaryPoint == false) {
                    // Moving right toward a target still on the right means the wall stands inside
                    // the bounds, so the right extent is shrunk to the wall.
                    if (_direction.x > 0f &&
                        _targetPosition.x > position.x) {
                        RaycastHit2D hit = Physics2D.Raycast(
                            position,
                            Vector3.right,
                            2f,
                            TSLayers.Mask.Obstacles);

                        if (hit) {
                            // Example: position.x 10, wall hit at 11.5 and a box width of 0.5 give
                            // an extent of 1, so the right bound becomes 11 around the new centre
                            // 10.
                            float boundsRight = hit.point.x - Owner.Controller.BoxCollider.size.x - position.x;
                            RefreshBoundary(position.x, BoundsExtentsLeft, boundsRight);
                        }
                    } else if (_direction.x < 0f &&
                               _targetPosition.x < position.x) {
                        RaycastHit2D hit = Physics2D.Raycast(
                            position,
                            Vector3.left,
                            2f,
                            TSLayers.Mask.Obstacles);

                        if (hit) {
                            // Example: position.x 10, wall hit at 8.5 and a box width of 0.5 give
                            // an extent of 1, so the left bound becomes 9.
                            float boundsLeft = position.x - hit.point.x - Owner.Controller.BoxCollider.size.x;
                            RefreshBoundary(position.x, boundsLeft, BoundsExtentsRight);
                        }
                    } else {
                        // Otherwise the wall is behind the target, so just turning to the other
                        // bound is enough.
                        RefreshTargetPosition();
                    }
                } else {
                    RefreshTargetPosition();
                }
            } else if (CheckForHoles()) {
                RefreshTargetPosition();
            } else if (CheckForDistance()) {
                RefreshTargetPosition();
            } else if (_patrolDuration > 0f && Time.time > _startTime + _patrolDuration) {
                StartWaiting();
                return;
            }

            SetHorizontralMove();
        }

        private void StartWaiting() {
            // With no wait time, the timer restarts and a new target is picked in the same frame,
            // so the walk never pauses.
            if (PatrolWaitTime > 0) {
                ResetHorizontralMove();
                PlayWaitAnimation();
                // While this flag is set, TryPatrol returns false; OnWait, given to
                // CoroutineNextTimer, clears it.
                _isWaiting = true;
                CoroutineNextTimer(PatrolWaitTime, OnWait);
            } else {
                _startTime = Time.time;
                RefreshTargetPosition();
            }
        }

        private void PlayWaitAnimation() {
            if (UseWaitAnimation) {
                Owner.CharacterAnimator.PlaySpecialIdleAnimation();
            }
        }

        private void OnWait() {
            StopWaiting();
            _startTime = Time.time;
        }

        private void StopWaiting() {
            _isWaiting = false;
        }

        private void SetHorizontralMove() {
            // Movement input is only given on the ground, so the owner is not steered while
            // airborne.
            if (Owner.Controller.State.IsGrounded == false) {
                return;
            }

            if (HorizontalMovementAbility != null) {
                HorizontalMovementAbility.SetHorizontalMove(_direction.x);
                // Keeps the target at the owner's height so the distance check is not inflated by
                // a vertical gap.
                _targetPosition.y = Owner.position.y;
            }
        }

        private void ResetHorizontralMove() {
            if (HorizontalMovementAbility != null) {
                HorizontalMovementAbility.ResetHorizontalMove();
            }
        }

        private bool CheckForWalls() {
            if (_direction.x < 0f && Owner.Controller.State.IsCollidingLeft) {
                return true;
            }

            if (_direction.x > 0f && Owner.Controller.State.IsCollidingRight) {
                return true;
            }

            return false;
        }

        private bool CheckForHoles() {
            if (Owner.Controller.State.IsGrounded == false) {
                return false;
            }
            if (Owner.IsFacingRight) {
                // Probes just ahead of the bottom corner on the facing side: 0.1 up, then down
                // 0.5, so it reaches 0.4 below the corner.
                _raycastOrigin = Owner.Controller.BoundsBottomRightCorner + _holeDetectionOffset;
            } else {
                _raycastOrigin = Owner.Controller.BoundsBottomLeftCorner + _holeDetectionOffset;
            }

            _raycastHit2D = Physics2D.Raycast(_raycastOrigin, -transform.up, HOLE_DETECTION_RAYCAST_LENGTH, Owner.Controller.ObstacleMask);
            // Any obstacle hit means there is ground ahead; no hit is treated as a hole.
            if (_raycastHit2D) {
                return false;
            }

            return true;
        }

        private bool CheckForDistance() {
            _distanceToTarget = Vector3.Distance(position, _targetPosition);
            if (_distanceToTarget < MinimumDistance) {
                return true;
            }

            return false;
        }

        private void EstablishBounds() {
            // Both points take the current y; only x matters to SetDirection, and y is re-synced
            // while moving.
            _boundsLeft = new Vector3(_boundsCenterX - BoundsExtentsLeft, position.y);
            _boundsRight = new Vector3(_boundsCenterX + BoundsExtentsRight, position.y);
        }

        private void RefreshTargetPosition() {
            // Once a target exists, the next one is the bound opposite the owner's facing: facing
            // right picks the left bound.
            if (_targetPosition.IsZero() == false) {
                if (Owner.IsFacingRight) {
                    _targetPosition = _boundsLeft;
                } else {
                    _targetPosition = _boundsRight;
                }
            } else {
                // First pick after entry or exit: a random side.
                if (TSRandomEx.GetBoolValue()) {
                    _targetPosition = _boundsRight;
                } else {
                    _targetPosition = _boundsLeft;
                }
            }

            SetDirection();
        }

        private void SetDirection() {
            // Equal x counts as left, giving -1.
            if (position.x < _targetPosition.x) {
                _direction.x = 1f;
            } else {
                _direction.x = -1f;
            }
        }

        public override void OnEnterState() {
            base.OnEnterState();
            // Order matters: the period and start time are set first, then the bounds are built
            // before a target is chosen from them.
            RefreshPatrolDuration();
            _startTime = Time.time;

            EstablishBounds();
            RefreshTargetPosition();

            StopWaiting();
            Owner.HorizontalMovement.SetMovementSpeedMultiplier(MovementSpeedMultiplier);
            if (UseHide) {
                Hide();
            }
        }

        public override void OnExitState() {
            base.OnExitState();
            _startTime = 0f;
            _targetPosition = Vector3.zero;
            ResetHorizontralMove();
            StopWaiting();
            // Unlike OnEnterState, this checks HorizontalMovement for null before using it.
            if (Owner.HorizontalMovement != null) {
                Owner.HorizontalMovement.ResetMovementSpeedMultiplier();
            }

            if (UseHide) {
                Show();
            }
        }

        public void RefreshPatrolDuration() {
            float duration = PatrolDuration;
            // Example: 2 and 5 draw a value in the range 2 to 5; if PatrolDuration exceeds
            // PatrolMaxDuration, PatrolDuration is used as is.
            if (PatrolDuration > PatrolMaxDuration) {
                _patrolDuration = duration;
            } else {
                duration = UnityEngine.Random.Range(PatrolDuration, PatrolMaxDuration);
                _patrolDuration = duration;
            }
        }

        public void Hide() {
            // Hide and Show are used as a pair on state entry and exit when UseHide is set.
            Owner.MyVital.Life.Invulnerable = true;
            Owner.CharacterRenderer.Hide();
        }

        public void Show() {
            Owner.MyVital.Life.Invulnerable = false;
            Owner.CharacterRenderer.Show();
        }
    }
}
