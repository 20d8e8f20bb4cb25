/*
 * Walks an AI character horizontally toward the brain's target each tick and sets an animator bool
 * to whether it moved. It stops within a set distance, at a hole ahead or at a wall. Each instance
 * draws a random stop-distance offset in Awake, so several characters tracking one target stop at
 * slightly different points. With TargetToForward, CheckIfTargetPosition gates movement: a target
 * ahead allows moving at once, while a target behind needs WaitDuration seconds first.
 * OnEnterState applies MovementSpeedMultiplier, and OnExitState sets it back to 1 and clears the
 * animator bool.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIActionMoveTowardsTarget : AIAction
    {
        //---------------------------------------------------------------------
        // AIActionMoveTowardsTarget
        //---------------------------------------------------------------------
        public float MinimumDistance = 1f;

        public float MovementSpeedMultiplier = 1f;
        public bool UseFaceTarget = false;
        public bool ResetTargetOnDetectObstacle = false;
        public bool AvoidFalling;
        public bool AvoidWall;
        /// <summary>
        /// Animator bool that follows _isMoving, set only if the animator has a parameter of this
        /// name.
        /// </summary>
        public string AnimatorParameter = "Tracking";

        [Tooltip("사용자 지정 레이어 마스크를 사용하는 경우 이 AI에서 장애물로 간주되는 레이어 목록")]
        public LayerMask ObstaclesLayermask = (LayerMask)TSLayers.Mask.Obstacles;

        [Tooltip("사용자 정의 레이어 마스크 사용할지 아니면 단순히 캐릭터 수준에서 정의된 플랫폼 마스크를 사용할지 여부")]
        public bool UseCustomLayermask;

        [Tooltip("몬스터 겹침 현상 개선을 위한 무작위 조정값입니다")]
        public bool UseRandomAdjustment = true;

        public float RandomRadius = 0.5f;

        private Vector3 _holeDetectionOffset = new Vector3(0f, 0f, 0f);
        private float _holeDetectionRaycastLength = 1f;

        public bool TargetToForward;
        public float WaitDuration;
        /// <summary>
        /// _startDuration marks a running wait in CheckIfTargetPosition, and _waitDuration holds
        /// the seconds left in it.
        /// </summary>
        private bool _startDuration;
        private float _waitDuration;

        protected Vector3 _raycastOrigin;
        protected RaycastHit2D _raycastHit2D;
        /// <summary>
        /// Whether the last Move call issued move input; mirrored into the animator bool.
        /// </summary>
        private bool _isMoving;
        /// <summary>
        /// Set once in Awake to a value between -RandomRadius and 0.
        /// </summary>
        private float RadiusOffset { get; set; }

        // [private]
        private Vector3 TargetPosition
        {
            get
            {
                // Without a brain or target, this returns the character's own position, which
                // makes the horizontal gap 0.
                if (Brain != null && Brain.Target != null)
                {
                    return Brain.Target.position;
                }
                return position;
            }
        }

        //---------------------------------------------------------------------
        // Unity Message
        //---------------------------------------------------------------------

        public override void AutoNaming()
        {
        }

        protected void Awake()
        {
            // Example: RandomRadius 0.5 and MinimumDistance 1 give a stop gap somewhere between
            // 0.5 and 1.
            RadiusOffset = TSRandomEx.Range(-RandomRadius, 0f);
        }

        public override void Initialization()
        {
            base.Initialization();

            if (AvoidFalling)
            {
                if (Owner.Controller != null)
                {
                    _holeDetectionOffset = Owner.Controller.ColliderOffset;
                    // Example: a collider height of 2 gives 2 * 0.5 + 0.5 = 1.5.
                    _holeDetectionRaycastLength = (Owner.Controller.ColliderSize.y * 0.5f) + 0.5f;
                }
            }
        }

        public override void PerformAction()
        {
            // While CheckIfTargetPosition is waiting, Move and FaceTarget are skipped for that
            // tick.
            if (TargetToForward)
            {
                if (CheckIfTargetPosition())
                {
                    Move();
                    FaceTarget();
                }
            }
            else
            {
                Move();
                FaceTarget();
            }
        }

        protected virtual void Move()
        {
            if (Brain.Target == null)
            {
                StopMove();
            }
            else
            {
                // A hole ahead or a wall stops the character even when the target is still far
                // away. This test reads the owner's AvoidFalling, not this action's field.
                if (Owner.AvoidFalling && Owner.CheckForwardHoles())
                {
                    StopMove();
                    if (ResetTargetOnDetectObstacle)
                    {
                        Owner.ResetTarget();
                    }
                }
                else if (CheckForWall())
                {
                    StopMove();
                    if (ResetTargetOnDetectObstacle)
                    {
                        Owner.ResetTarget();
                    }
                }
                else if (Mathf.Abs(position.x - TargetPosition.x) < MinimumDistance + RadiusOffset)
                {
                    // Example: MinimumDistance 1 and RadiusOffset -0.2 mean a gap under 0.8 stops
                    // movement.
                    StopMove();
                }
                else
                {
                    // Move input is only a direction, -1 or +1; speed comes from the horizontal
                    // movement and the multiplier set on entry.
                    if (position.x < TargetPosition.x)
                    {
                        Owner.HorizontalMovement.SetHorizontalMove(1);
                        _isMoving = true;
                    }
                    else
                    {
                        Owner.HorizontalMovement.SetHorizontalMove(-1);
                        _isMoving = true;
                    }
                }
            }
            // Called on every Move, so the bool follows _isMoving each tick.
            TSAnimatorEx.UpdateAnimatorBoolIfExists(Owner.Animator, AnimatorParameter, _isMoving, true);
        }

        protected virtual void FaceTarget()
        {
            // Facing is skipped entirely during an attack animation.
            if (!UseFaceTarget || Owner.CharacterAnimator.IsAttacking)
            {
                return;
            }

            if (Brain.Target != null)
            {
                if (position.x > TargetPosition.x)
                {
                    Owner.Face(TSCharacter.FacingDirections.Left);
                }
                else
                {
                    Owner.Face(TSCharacter.FacingDirections.Right);
                }
            }
        }

        private void StopMove()
        {
            // Move input is only reset when the character has horizontal movement; _isMoving is
            // cleared either way.
            if (Owner.HorizontalMovement != null)
            {
                Owner.HorizontalMovement.ResetHorizontalMove();
            }
            _isMoving = false;
        }

        private bool CheckForWall()
        {
            if (AvoidWall)
            {
                // Only the side being faced is tested, so a wall behind never blocks.
                if (Owner.IsFacingRight)
                {
                    if (Owner.Controller.State.IsCollidingRight)
                    {
                        return true;
                    }
                }
                else
                {
                    if (Owner.Controller.State.IsCollidingLeft)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            if (Owner.HorizontalMovement == null)
            {
                Initialization();
            }

            StopMove();
            // The multiplier stays on the movement component until OnExitState resets it to 1.
            Owner.HorizontalMovement.AIMovementSpeedMultiplier = MovementSpeedMultiplier;
        }

        public override void OnExitState()
        {
            base.OnExitState();
            _isMoving = false;
            StopMove();

            Owner.HorizontalMovement.AIMovementSpeedMultiplier = 1f;
            TSAnimatorEx.UpdateAnimatorBoolIfExists(Owner.Animator, AnimatorParameter, _isMoving, true);
        }

        /// <summary>
        /// 타겟 지점으로 갈 때, 타겟이 지나가면 대기 시간만큼 기다렸다가 지점을 재설정합니다.
        /// </summary>
        protected virtual bool CheckIfTargetPosition()
        {
            if (Owner.TargetCharacter == null)
            {
                return false;
            }

            if (!TargetToForward)
            {
                return false;
            }

            // isBackward means the target lies to the left. Facing right, that target is behind;
            // facing left, a target to the right or at an equal x is behind.
            bool isBackward = Owner.position.x > Owner.TargetCharacter.position.x;
            if (Owner.IsFacingRight && isBackward)
            {
                // Example: WaitDuration 0.5 at 60 fps returns false for about 30 ticks, then true
                // once. After that, the timer restarts if the target is still behind.
                if (!_startDuration)
                {
                    _startDuration = true;
                    _waitDuration = WaitDuration;
                }

                if (_waitDuration > 0f)
                {
                    _waitDuration -= Time.deltaTime;
                }
                else
                {
                    _startDuration = false;
                    _waitDuration = WaitDuration;
                    return true;
                }
            }
            else if (Owner.IsFacingRight && !isBackward)
            {
                // Target in front: any pending wait is cancelled and movement is allowed
                // immediately.
                _startDuration = false;
                _waitDuration = WaitDuration;
                return true;
            }
            else if (!Owner.IsFacingRight && isBackward)
            {
                _startDuration = false;
                _waitDuration = WaitDuration;
                return true;
            }
            else if (!Owner.IsFacingRight && !isBackward)
            {
                if (!_startDuration)
                {
                    _startDuration = true;
                    _waitDuration = WaitDuration;
                }

                if (_waitDuration > 0f)
                {
                    _waitDuration -= Time.deltaTime;
                }
                else
                {
                    _startDuration = false;
                    _waitDuration = WaitDuration;
                    return true;
                }
            }
            return false;
        }
    }
}
