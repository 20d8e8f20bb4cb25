/*
 * Moves a body with a 2D box collider kinematically, using its own speed and raycasts instead of a
 * simulated rigidbody. Each PhysicsUpdate adds gravity to the stored speed and turns it into this
 * step's displacement. When collisions are on, it trims that displacement with side, below and
 * above casts against the obstacle layers, then shifts the transform. Callers set speed through
 * the force methods and read contacts from State after the step. State is cleared at the start of
 * each step, except WasGroundedLastFrame, which lets ComputeStates report landing and take-off.
 * Ray origins come from cached bounds that SetRaysParameters refreshes before casting and after
 * moving.
 */
using System;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 레이캐스트 기반 키네마틱 2D 컨트롤러.
    /// 리지드바디 시뮬레이션 대신 매 물리 갱신(PhysicsUpdate)마다 중력과 힘으로 이번 이동량을 구하고,
    /// 박스 충돌체의 옆, 아래, 위로 레이를 쏘아 장애물(ObstacleMask)에 닿는 만큼만 이동시킵니다.
    /// 단방향 발판(OneWayPlatforms)은 떨어지는 중에 발 아래에 있을 때만 막습니다.
    /// </summary>
    public class TSPhysicsController : XBehaviour
    {
        /// <summary> 이번 물리 갱신의 충돌 상태. 갱신마다 다시 계산됩니다. </summary>
        [Serializable]
        public class ControllerState
        {
            public bool IsCollidingLeft;
            public bool IsCollidingRight;
            public bool IsCollidingAbove;
            public bool IsCollidingBelow;
            /// <summary>
            /// Copied from IsCollidingBelow in FrameInitialization before Reset runs, so it keeps
            /// the previous step's result.
            /// </summary>
            public bool WasGroundedLastFrame;
            /// <summary>
            /// True only in the step where contact below begins; ComputeStates derives it, and it
            /// is cleared again next step.
            /// </summary>
            public bool JustGotGrounded;
            public bool JustGotInAir;
            /// <summary>
            /// Set when the nearest side hit's collider has a Boundary component.
            /// </summary>
            public bool TouchingLevelBounds;
            /// <summary>
            /// Degrees between the nearest side hit's normal and up; a vertical wall gives 90. It
            /// stays 0 when no side ray hits.
            /// </summary>
            public float LateralSlopeAngle;

            public bool IsGrounded
            {
                // Mirrors IsCollidingBelow, so a surface steeper than MaximumSlopeAngle never
                // counts as ground.
                get { return IsCollidingBelow; }
            }

            /// <summary> 이번 갱신의 충돌 정보만 지웁니다. 직전 갱신 정보(WasGroundedLastFrame 등)는 남깁니다. </summary>
            public void Reset()
            {
                IsCollidingLeft = false;
                IsCollidingRight = false;
                IsCollidingAbove = false;
                IsCollidingBelow = false;
                JustGotGrounded = false;
                JustGotInAir = false;
                TouchingLevelBounds = false;
                LateralSlopeAngle = 0f;
            }
        }

        /// <summary> 중력과 속도 제한 같은 이동 수치. </summary>
        [Serializable]
        public class ControllerParameters
        {
            [Tooltip("초당 더해지는 세로 가속도 (음수가 아래)")]
            public float Gravity = -30f;
            /// <summary>
            /// ApplyGravity clamps each speed component to plus or minus this value every step,
            /// after gravity and slow fall.
            /// </summary>
            [Tooltip("축마다 넘을 수 없는 최대 속도")]
            public Vector2 MaxVelocity = new Vector2(100f, 100f);
            [Tooltip("바닥으로 인정하는 최대 경사각")]
            [Range(0f, 90f)]
            public float MaximumSlopeAngle = 30f;

            /// <summary>
            /// Parameters works on this copy, so changes made at runtime never touch
            /// DefaultParameters; the Vector2 field is a struct and is copied by value.
            /// </summary>
            public ControllerParameters Clone()
            {
                return new ControllerParameters
                {
                    Gravity = Gravity,
                    MaxVelocity = MaxVelocity,
                    MaximumSlopeAngle = MaximumSlopeAngle,
                };
            }
        }

        #region Fields

        public BoxCollider2D BoxCollider;
        public Rigidbody2D RigidBody;

        /// <summary> 인스펙터에서 정한 기본 수치. </summary>
        public ControllerParameters DefaultParameters = new ControllerParameters();

        /// <summary>
        /// Includes the one-way layers; the casts split it with OneWayPlatformMask into a solid
        /// part and a one-way part.
        /// </summary>
        [Tooltip("막히는 장애물 레이어 (단방향 발판 포함)")]
        public LayerMask ObstacleMask = TSLayers.Mask.Obstacles;
        [Tooltip("위에서 내려올 때만 막히는 단방향 발판 레이어")]
        public LayerMask OneWayPlatformMask = TSLayers.Mask.OneWayPlatforms | TSLayers.Mask.MidHeightOneWayPlatforms | TSLayers.Mask.MovingOneWayPlatforms;

        /// <summary>
        /// The casts raise any value below 2 to 2, because origins are spread with Lerp over i /
        /// (count - 1).
        /// </summary>
        [Tooltip("좌우로 쏘는 레이 개수")]
        public int NumberOfHorizontalRays = 4;
        [Tooltip("위아래로 쏘는 레이 개수")]
        public int NumberOfVerticalRays = 4;
        /// <summary>
        /// Every ray starts at the collider centre line. This value insets the outermost origins
        /// from the edges and adds slack to each ray's length.
        /// </summary>
        [Tooltip("레이를 충돌체 안쪽에서 쏘기 위한 여유 거리")]
        public float RayOffset = 0.05f;

        private ControllerState _state = new ControllerState();
        private ControllerParameters _parameters;

        /// <summary>
        /// Units per second. _newPosition is not a position but this step's displacement, which the
        /// casts may shorten.
        /// </summary>
        private Vector2 _speed;
        private Vector2 _newPosition;
        private bool _gravityActive = true;
        private float _gravityMultiplier = 1f;
        /// <summary>
        /// Zero turns slow fall off. Any other value multiplies downward speed once per step.
        /// </summary>
        private float _fallSlowFactor;
        private bool _collisionsActive = true;

        /// <summary>
        /// Makes sure the original collider size and offset are captured only once.
        /// </summary>
        private bool _isInitialized;
        private Vector2 _originalColliderSize;
        private Vector2 _originalColliderOffset;

        // 레이를 쏘는 충돌체 경계 (월드 좌표)
        private Vector2 _boundsCenter;
        /// <summary>
        /// Half the scaled collider size, in world units.
        /// </summary>
        private Vector2 _boundsExtents;

        #endregion

        #region Properties

        public ControllerState State
        {
            get { return _state; }
        }

        /// <summary> 실행 중에 쓰는 수치. 처음 읽을 때 DefaultParameters를 복사해 만듭니다. </summary>
        public ControllerParameters Parameters
        {
            get
            {
                // The copy is made on first read. Later edits to DefaultParameters do not reach a
                // controller that has already read this.
                if (_parameters == null)
                {
                    _parameters = DefaultParameters.Clone();
                }
                return _parameters;
            }
        }

        /// <summary> 현재 적용 중인 힘(초당 이동량). </summary>
        public Vector2 Speed
        {
            get { return _speed; }
        }

        public bool IsGravityActive
        {
            get { return _gravityActive; }
        }

        public bool IsCollisionsActive
        {
            get { return _collisionsActive; }
        }

        public Vector2 ColliderSize
        {
            get { return BoxCollider != null ? BoxCollider.size : Vector2.zero; }
        }

        public Vector2 ColliderOffset
        {
            get { return BoxCollider != null ? BoxCollider.offset : Vector2.zero; }
        }

        /// <summary> 스케일이 적용된 충돌체의 너비(x)와 높이(y). </summary>
        public Vector2 Bounds
        {
            get
            {
                // Abs keeps a flipped body positive; size (1, 2) at scale (-1, 1) gives (1, 2).
                Vector3 scale = transform.lossyScale;
                Vector2 size = ColliderSize;
                return new Vector2(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y));
            }
        }

        public Vector3 ColliderCenterPosition
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector2 offset = ColliderOffset;
                // The offset is scaled but not rotated, so the bounds assume an unrotated
                // transform.
                return transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
            }
        }

        public Vector3 BoundsBottomLeftCorner
        {
            get { return ColliderCenterPosition + new Vector3(-Bounds.x * 0.5f, -Bounds.y * 0.5f, 0f); }
        }

        public Vector3 BoundsBottomRightCorner
        {
            get { return ColliderCenterPosition + new Vector3(Bounds.x * 0.5f, -Bounds.y * 0.5f, 0f); }
        }

        /// <summary> 충돌체 밑면의 가운데. </summary>
        public Vector3 ColliderBottomPosition
        {
            get { return ColliderCenterPosition + new Vector3(0f, -Bounds.y * 0.5f, 0f); }
        }

        #endregion

        #region Initialization

        public override void AutoGetComponents()
        {
            BoxCollider = GetComponent<BoxCollider2D>();
            RigidBody = GetComponent<Rigidbody2D>();
        }

        /// <summary>
        /// 충돌체를 찾고 원래 크기를 기억합니다. 여러 번 불러도 원래 크기는 처음 한 번만 기억합니다.
        /// </summary>
        public virtual void Initialization()
        {
            if (BoxCollider == null)
            {
                BoxCollider = GetComponent<BoxCollider2D>();
            }
            if (RigidBody == null)
            {
                RigidBody = GetComponent<Rigidbody2D>();
            }

            // _isInitialized becomes true below whether or not a collider exists. If the first
            // call finds no collider, the originals stay at their defaults.
            if (!_isInitialized && BoxCollider != null)
            {
                _originalColliderSize = BoxCollider.size;
                _originalColliderOffset = BoxCollider.offset;
            }

            _isInitialized = true;
            SetRaysParameters();
        }

        /// <summary> 레이를 쏠 충돌체 경계를 현재 위치와 크기로 다시 계산합니다. </summary>
        public virtual void SetRaysParameters()
        {
            _boundsCenter = ColliderCenterPosition;
            _boundsExtents = Bounds * 0.5f;
        }

        #endregion

        #region Forces

        /// <summary>
        /// These replace speed outright. Gravity is added on top at the next PhysicsUpdate.
        /// </summary>
        public virtual void SetForce(Vector2 force)
        {
            _speed = force;
        }

        public virtual void SetHorizontalForce(float x)
        {
            _speed.x = x;
        }

        public virtual void SetVerticalForce(float y)
        {
            _speed.y = y;
        }

        public virtual void ResetForce()
        {
            _speed = Vector2.zero;
        }

        public virtual void GravityActive(bool state)
        {
            _gravityActive = state;
        }

        public virtual void SetGravityMultiplier(float multiplier)
        {
            _gravityMultiplier = multiplier;
        }

        public virtual void ResetGravityMultiplier()
        {
            _gravityMultiplier = 1f;
        }

        /// <summary>
        /// 떨어지는 속도에 곱할 배율을 정합니다. 0이면 느린 낙하를 끕니다.
        /// </summary>
        public virtual void SlowFall(float factor)
        {
            _fallSlowFactor = factor;
        }

        public virtual void CollisionsOn()
        {
            _collisionsActive = true;
        }

        public virtual void CollisionsOff()
        {
            // While off, PhysicsUpdate moves by the full displacement and leaves every contact
            // flag false, so IsGrounded reads false.
            _collisionsActive = false;
        }

        /// <summary> 힘을 지우고 위치를 바로 옮깁니다. </summary>
        public virtual void SetTransformPosition(Vector2 newPosition)
        {
            // Keeps the current z. Bounds are refreshed so the next casts start from the new
            // place.
            transform.position = new Vector3(newPosition.x, newPosition.y, transform.position.z);
            SetRaysParameters();
        }

        #endregion

        #region Collider

        /// <summary>
        /// 충돌체 크기를 바꿉니다. 발 위치가 그대로 있도록 오프셋의 y를 함께 옮깁니다.
        /// updateNow가 참이면 레이 경계를 바로 다시 계산합니다.
        /// </summary>
        public virtual void ResizeCollider(Vector2 newSize, bool updateNow = false)
        {
            if (BoxCollider == null)
            {
                return;
            }

            // Runs Initialization first so the originals are captured before the collider is
            // overwritten.
            if (!_isInitialized)
            {
                Initialization();
            }

            Vector2 newOffset = _originalColliderOffset;
            // Keeps the bottom edge fixed. With original height 2 and offset y 0, new height 1
            // gives offset y -0.5; the bottom stays at -1 in both cases.
            newOffset.y = _originalColliderOffset.y - ((_originalColliderSize.y - newSize.y) * 0.5f);

            BoxCollider.size = newSize;
            BoxCollider.offset = newOffset;

            if (updateNow)
            {
                SetRaysParameters();
            }
        }

        public virtual void ResetColliderSize()
        {
            // Before Initialization nothing is recorded to restore, so the call does nothing.
            if (BoxCollider == null || !_isInitialized)
            {
                return;
            }

            BoxCollider.size = _originalColliderSize;
            BoxCollider.offset = _originalColliderOffset;
            SetRaysParameters();
        }

        public float Width()
        {
            return Bounds.x;
        }

        public float Height()
        {
            return Bounds.y;
        }

        #endregion

        #region Update

        /// <summary>
        /// 한 번의 물리 갱신. 중력을 더하고, 옆, 아래, 위 순서로 충돌을 검사한 뒤 남은 만큼 이동합니다.
        /// </summary>
        public virtual void PhysicsUpdate()
        {
            // The step length is always fixedDeltaTime, whoever calls this. A non-positive step
            // skips the whole update and leaves State unchanged.
            float deltaTime = Time.fixedDeltaTime;
            if (deltaTime <= 0f)
            {
                return;
            }

            if (!_isInitialized)
            {
                Initialization();
            }

            // Must come first, so WasGroundedLastFrame captures the previous step's ground flag
            // before Reset clears it.
            FrameInitialization();
            ApplyGravity(deltaTime);

            // Speed (5, -10) with a step of 0.02 gives a displacement of (0.1, -0.2).
            _newPosition = _speed * deltaTime;

            if (_collisionsActive)
            {
                // Bounds are recomputed here because the transform may have moved since the last
                // step.
                SetRaysParameters();
                // Sides are cast first. The below and above casts shift their origins by the
                // trimmed horizontal move.
                CastRaysToTheSides();
                CastRaysBelow();
                CastRaysAbove();
            }

            transform.position += new Vector3(_newPosition.x, _newPosition.y, 0f);
            // Refreshes the cached bounds to match the moved transform.
            SetRaysParameters();

            ComputeStates();
        }

        private void FrameInitialization()
        {
            _state.WasGroundedLastFrame = _state.IsCollidingBelow;
            _state.Reset();
        }

        private void ApplyGravity(float deltaTime)
        {
            if (_gravityActive)
            {
                _speed.y += Parameters.Gravity * _gravityMultiplier * deltaTime;
            }

            // Applied after gravity each step, so downward speed settles. With gravity -30, step
            // 0.02 and factor 0.5, it approaches v = (v - 0.6) * 0.5, which is v = -0.6.
            if ((_fallSlowFactor != 0f) && (_speed.y < 0f))
            {
                _speed.y *= _fallSlowFactor;
            }

            _speed.x = Mathf.Clamp(_speed.x, -Parameters.MaxVelocity.x, Parameters.MaxVelocity.x);
            _speed.y = Mathf.Clamp(_speed.y, -Parameters.MaxVelocity.y, Parameters.MaxVelocity.y);
        }

        /// <summary>
        /// 이동 방향의 옆으로 레이를 쏩니다. 가로로 움직이지 않을 때는 양옆에 닿아 있는지만 확인합니다.
        /// 단방향 발판은 옆을 막지 않습니다.
        /// </summary>
        private void CastRaysToTheSides()
        {
            // Removing the one-way layers means those platforms never block sideways movement.
            int sideMask = ObstacleMask.value & ~OneWayPlatformMask.value;

            if (_newPosition.x > 0f)
            {
                CastRaysToTheSide(1f, Mathf.Abs(_newPosition.x), sideMask);
            }
            else if (_newPosition.x < 0f)
            {
                CastRaysToTheSide(-1f, Mathf.Abs(_newPosition.x), sideMask);
            }
            else
            {
                // With no horizontal move, both sides are probed only to half width plus
                // RayOffset. This sets contact flags without trimming anything.
                CastRaysToTheSide(1f, 0f, sideMask);
                CastRaysToTheSide(-1f, 0f, sideMask);
            }
        }

        private void CastRaysToTheSide(float direction, float moveDistance, int mask)
        {
            // Rays start at the centre, so the length covers half the width, then the move, then
            // the slack.
            float rayLength = _boundsExtents.x + moveDistance + RayOffset;
            float bottom = _boundsCenter.y - _boundsExtents.y + RayOffset;
            float top = _boundsCenter.y + _boundsExtents.y - RayOffset;
            int count = Mathf.Max(2, NumberOfHorizontalRays);

            float closestDistance = float.MaxValue;
            RaycastHit2D closestHit = default;

            for (int i = 0; i < count; i++)
            {
                // With 4 rays, origins sit at fractions 0, 1/3, 2/3 and 1 between the inset bottom
                // and top.
                Vector2 origin = new Vector2(_boundsCenter.x, Mathf.Lerp(bottom, top, (float)i / (count - 1)));
                RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.right * direction, rayLength, mask);
                if (hit && hit.distance < closestDistance)
                {
                    closestDistance = hit.distance;
                    closestHit = hit;
                }
            }

            if (closestDistance == float.MaxValue)
            {
                return;
            }

            // 닿은 곳까지의 거리에서 충돌체 반폭을 뺀 만큼만 움직입니다.
            float allowed = Mathf.Max(0f, closestDistance - _boundsExtents.x);
            // With half width 0.5 and a hit at 0.6, the allowed move is 0.1, so a move of 0.3 is
            // cut to 0.1. A hit inside the half width allows 0. A hit within the RayOffset slack
            // beyond the full move still sets the flag and zeroes speed.x.
            if (direction > 0f)
            {
                _state.IsCollidingRight = true;
                if (_newPosition.x > 0f)
                {
                    _newPosition.x = Mathf.Min(_newPosition.x, allowed);
                    _speed.x = 0f;
                }
            }
            else
            {
                _state.IsCollidingLeft = true;
                if (_newPosition.x < 0f)
                {
                    _newPosition.x = Mathf.Max(_newPosition.x, -allowed);
                    _speed.x = 0f;
                }
            }

            // Uses the nearest hit across all rays on this side.
            _state.LateralSlopeAngle = Vector2.Angle(closestHit.normal, Vector2.up);
            if (closestHit.collider != null && closestHit.collider.GetComponent<Boundary>() != null)
            {
                _state.TouchingLevelBounds = true;
            }
        }

        /// <summary>
        /// 올라가는 중이 아니면 발 아래로 레이를 쏩니다. 단방향 발판은 발이 발판 윗면보다 위에 있을 때만 막습니다.
        /// </summary>
        private void CastRaysBelow()
        {
            // While rising, nothing below is tested, so IsCollidingBelow stays false.
            if (_newPosition.y > 0f)
            {
                return;
            }

            float moveDistance = -_newPosition.y;
            float rayLength = _boundsExtents.y + moveDistance + RayOffset;
            // Origins are shifted by this step's horizontal move, so the ground is probed where
            // the body will end up.
            float left = _boundsCenter.x - _boundsExtents.x + RayOffset + _newPosition.x;
            float right = _boundsCenter.x + _boundsExtents.x - RayOffset + _newPosition.x;
            int count = Mathf.Max(2, NumberOfVerticalRays);
            int solidMask = ObstacleMask.value & ~OneWayPlatformMask.value;
            int oneWayMask = ObstacleMask.value & OneWayPlatformMask.value;

            float closestDistance = float.MaxValue;
            RaycastHit2D closestHit = default;

            for (int i = 0; i < count; i++)
            {
                Vector2 origin = new Vector2(Mathf.Lerp(left, right, (float)i / (count - 1)), _boundsCenter.y);

                RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.down, rayLength, solidMask);
                if (hit && hit.distance < closestDistance)
                {
                    closestDistance = hit.distance;
                    closestHit = hit;
                }

                // One-way platforms are cast on their own, so the closer solid hit and the one-way
                // hit can be compared separately.
                if (oneWayMask != 0)
                {
                    // 발판 윗면이 발보다 위라면 (발판을 지나 올라오는 중) 막지 않습니다.
                    RaycastHit2D oneWayHit = Physics2D.Raycast(origin, Vector2.down, rayLength, oneWayMask);
                    // Counts only if the platform top is at or below the feet, within RayOffset.
                    // With half height 1 and offset 0.05, a hit at 0.98 blocks but a hit at 0.5
                    // does not.
                    if (oneWayHit && oneWayHit.distance >= _boundsExtents.y - RayOffset && oneWayHit.distance < closestDistance)
                    {
                        closestDistance = oneWayHit.distance;
                        closestHit = oneWayHit;
                    }
                }
            }

            if (closestDistance == float.MaxValue)
            {
                return;
            }

            // Only the nearest accepted hit is judged, so one steep nearest surface cancels
            // grounding even if other rays met flat ground.
            float slopeAngle = Vector2.Angle(closestHit.normal, Vector2.up);
            if (slopeAngle > Parameters.MaximumSlopeAngle)
            {
                // 너무 가파른 면은 바닥으로 치지 않습니다.
                return;
            }

            _state.IsCollidingBelow = true;
            // Snaps the feet onto the surface. With half height 1, a hit at 1.1 gives -0.1, and a
            // hit at 0.98 gives +0.02, lifting the body slightly.
            _newPosition.y = -(closestDistance - _boundsExtents.y);
            // Only downward speed is cancelled.
            if (_speed.y < 0f)
            {
                _speed.y = 0f;
            }
        }

        /// <summary> 올라가는 중이면 머리 위로 레이를 쏩니다. 단방향 발판은 머리를 막지 않습니다. </summary>
        private void CastRaysAbove()
        {
            // The head is tested only while rising. A zero vertical move is handled by the below
            // cast.
            if (_newPosition.y <= 0f)
            {
                return;
            }

            float rayLength = _boundsExtents.y + _newPosition.y + RayOffset;
            float left = _boundsCenter.x - _boundsExtents.x + RayOffset + _newPosition.x;
            float right = _boundsCenter.x + _boundsExtents.x - RayOffset + _newPosition.x;
            int count = Mathf.Max(2, NumberOfVerticalRays);
            int solidMask = ObstacleMask.value & ~OneWayPlatformMask.value;

            float closestDistance = float.MaxValue;
            for (int i = 0; i < count; i++)
            {
                Vector2 origin = new Vector2(Mathf.Lerp(left, right, (float)i / (count - 1)), _boundsCenter.y);
                RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.up, rayLength, solidMask);
                if (hit && hit.distance < closestDistance)
                {
                    closestDistance = hit.distance;
                }
            }

            if (closestDistance == float.MaxValue)
            {
                return;
            }

            _state.IsCollidingAbove = true;
            // Max keeps a ceiling already overlapping the head from pushing the body downward.
            _newPosition.y = Mathf.Max(0f, closestDistance - _boundsExtents.y);
            _speed.y = 0f;
        }

        private void ComputeStates()
        {
            // Landing and take-off are each true for one step only, on the change of the ground
            // flag between consecutive updates.
            _state.JustGotGrounded = !_state.WasGroundedLastFrame && _state.IsCollidingBelow;
            _state.JustGotInAir = _state.WasGroundedLastFrame && !_state.IsCollidingBelow;
        }

        #endregion
    }
}
