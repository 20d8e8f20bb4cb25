/*
 * Steers a projectile toward a live target on every movement step and hits when it gets within
 * MinHomingDistance. It aims at the target's non-guard collider. If the target is invulnerable, it
 * instead freezes the target's current position into _targetPosition and chases that fixed point
 * from then on. A dead target, or a target with no hittable collider, makes the projectile hit at
 * once. Without a target it flies straight in the direction it faces, and after each move
 * RotateImmediateToTarget turns the sprite to match Direction.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
    public class TSHomingProjectile : Projectile
    {
        //-- Variables
        public bool UseDetectTargetOnSpawn = false;

        [Tooltip("타겟과의 거리가 최소 추적 거리보다 짧다면, 타겟의 상태를 확인하여 충돌 처리합니다.")]
        public float MinHomingDistance = 1f;

        public DetectSystem DetectSystem = null;
        private float _directionAngle = 0f;

        //-- Property
        public override ProjectileMotionTypes Motion => ProjectileMotionTypes.Homing;

        //-- Methods
        public override void Initialization()
        {
            base.Initialization();

            if (UseDetectTargetOnSpawn)
            {
                // When DetectSystem is null, spawn-time detection is skipped.
                DetectSystem?.DoDetect();
            }
            // A zero vector means no point is frozen, so Movement tracks the live collider until
            // the target becomes invulnerable.
            _targetPosition = Vector3.zero;
        }

        public override void Movement()
        {
            // 타겟이 정해져있을 경우
            if (_targetVital != null)
            {
                if (!_targetVital.IsAlive)
                {
                    Hit();
                    return;
                }

                // Once a point is frozen, the projectile keeps homing on it even after
                // invulnerability ends. For example, frozen at (3,0) with the projectile at
                // (2.5,0) and MinHomingDistance 1, the distance is 0.5, so it hits.
                if (!_targetPosition.IsZero())
                {
                    var diff = _targetPosition - position;
                    Direction = diff.normalized;

                    if (diff.magnitude < MinHomingDistance)
                    {
                        Hit(); // 타겟에게 히트 처리
                        return;
                    }
                }
                else
                {
                    // 타겟이 무적상태라면 타겟의 위치를 타겟 위치로 대체 한다.
                    if (_targetVital.Life.CheckInvulnerable())
                    {
                        // This step returns before base.Movement, so the projectile does not move
                        // on the step that freezes the point.
                        _targetPosition = _targetVital.position;
                        return;
                    }

                    // 타겟의 타격 가능한 콜라이의 위치를 참고하여 방향 벡터 설정
                    var collider = _targetVital.GetNotGuardCollider();
                    // If the target has no collider that can be struck, the projectile hits
                    // immediately instead of homing.
                    if (collider == null)
                    {
                        Hit(); // 타겟에게 히트 처리
                        return;
                    }

                    var diff = collider.transform.position - position;
                    Direction = diff.normalized;

                    if (diff.magnitude < MinHomingDistance)
                    {
                        // 타겟에게 히트 처리
                        Hit();
                        return;
                    }
                }
            }
            else
            {
                // 타겟이 정해져있지 않을 경우 바라보는 방향으로 발사체를 발사한다.
                Direction = _isFacingRight ? Vector3.right : Vector3.left;
            }

            base.Movement();
            RotateImmediateToTarget();
        }

        /// <summary>
        /// Left empty because orientation comes from the rotation and flipY set in
        /// RotateImmediateToTarget.
        /// </summary>
        protected override void Flip()
        {
        }

        public void RotateImmediateToTarget()
        {
            // Atan2 yields degrees in the range -180 to 180.
            _directionAngle = Mathf.Atan2(Direction.y, Direction.x) * Mathf.Rad2Deg;

            if (transform != null)
            {
                transform.rotation = Quaternion.AngleAxis(_directionAngle, Vector3.forward);
            }

            if (Renderer != null)
            {
                // Taking the absolute value folds the angle into 0 to 180. For example, direction
                // (-1,-1) gives -135, which becomes 135, so flipY is true; direction (1,-1) gives
                // -45, which becomes 45, so flipY is false. An angle of exactly 0 matches neither
                // branch, and flipY keeps its previous value.
                _directionAngle = _directionAngle.Abs();

                if ((_directionAngle > 0f && _directionAngle <= 90f) ||
                    (_directionAngle > 270f && _directionAngle <= 360f))
                {
                    Renderer.flipY = false;
                }
                else if ((_directionAngle > 90f && _directionAngle <= 180f) ||
                    (_directionAngle > 180f && _directionAngle <= 270f))
                {
                    Renderer.flipY = true;
                }
            }
        }
    }
}
