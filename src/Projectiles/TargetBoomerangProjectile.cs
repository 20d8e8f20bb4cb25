/*
 * Runs the boomerang as a two-phase state machine driven by Movement. During the outward phase,
 * base movement runs until the distance from the owner reaches MaxDistance. The projectile then
 * waits out StopDuration in fixed steps, freezes a direction toward the owner, and can briefly
 * toggle its collider. During the return phase it moves along that frozen direction and despawns
 * when it is within MinDistance or has passed the owner. When UseHorizontalFacingDirection is set,
 * direction and distance use only the x axis.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
    /// <summary>
    /// Flies out until MaxDistance from its owner, pauses StopDuration, then heads back and
    /// despawns within MinDistance or once it has passed the owner.
    /// </summary>
    public class TargetBoomerangProjectile : Projectile
    {
        //-- Variables
        [Tooltip("부메랑이 끝에 가서 멈춰있는 시간을 정의합니다.")]
        public float StopDuration = 0;

        /// <summary>
        /// This is measured from the owner's current position, not from the spawn point, so a
        /// moving owner changes where the turnaround happens.
        /// </summary>
        [Tooltip("부메랑이 최대로 날아갈 수 있는 거리를 정의합니다.")]
        public float MaxDistance;

        [Tooltip("부메랑이 최소로 돌아올 수 있는 거리를 정의합니다.")]
        public float MinDistance = 0.1f;

        [Tooltip("발사체가 바라보는 수평 방향으로만 이동합니다..")]
        public bool UseHorizontalFacingDirection = false;

        [Tooltip("발사체가 최대 거리까지 가면 충돌체를 껐다 켭니다.\n갈 때와 올 때 영역 내 같은 목표에게 피해를 입힐 수 있습니다.")]
        public bool UseFlickerColliderOnStop = false;

        private float _distanceToTarget = 0f;
        private Vector3 _directionToOwner = Vector3.zero;
        private float _stopElapsedTime = 0f;  // 부메랑 발사체가 끝에서 멈춰있는 시간 
        /// <summary>
        /// These two flags select the phase. Movement tests _startDirection first, so the outward
        /// phase wins whenever it is true.
        /// </summary>
        private bool _startDirection = true;
        private bool _returnDirection = false;

        //-- Property
        public override ProjectileMotionTypes Motion => ProjectileMotionTypes.TargetBoomerang;

        //-- Methods
        public override void Initialization()
        {
            base.Initialization();

            _stopElapsedTime = 0f;
            // Setting this back to true restarts the outward phase on reuse from the pool.
            _startDirection = true;
        }

        protected override void SetDirection(Vector2 newDirection)
        {
            if (UseHorizontalFacingDirection)
            {
                if (_isFacingRight)
                {
                    Direction = Vector2.right;
                }
                else
                {
                    Direction = Vector2.left;
                }
            }
            else
            {
                base.SetDirection(newDirection);
            }
        }

        private void SetDirectionToOwner()
        {
            // The return direction is computed only once, at the turnaround, so the projectile
            // flies toward where the owner was then, not where the owner moves later.
            _directionToOwner = (Owner.position - position).normalized;

            if (UseHorizontalFacingDirection)
            {
                _directionToOwner = _directionToOwner.ApplyY(0f);
            }

            Direction = _directionToOwner;
        }

        public override void Movement()
        {
            // This is the distance between the owner and the projectile, measured on x only in
            // horizontal mode.
            _distanceToTarget = GetDistanceToTarget();

            if (_startDirection)
            {
                if (_distanceToTarget < MaxDistance)
                {
                    base.Movement();
                }
                else
                {
                    if (_stopElapsedTime < StopDuration)
                    {
                        // The pause counts fixed steps. For example, StopDuration 0.5 with a
                        // fixedDeltaTime of 0.02 holds for about 25 steps before the turnaround.
                        _stopElapsedTime += Time.fixedDeltaTime;
                        return;
                    }

                    _startDirection = false;
                    _returnDirection = true;

                    SetDirectionToOwner();

                    if (UseFlickerColliderOnStop)
                    {
                        FlickerColliderOnStop();
                    }
                }
            }
            else if (_returnDirection)
            {
                // The dot product stays positive while the owner is still ahead along the frozen
                // direction. Once the projectile overshoots, it drops to zero or below, and the
                // projectile despawns even if it never came within MinDistance.
                if (_distanceToTarget > MinDistance && Vector3.Dot(Owner.position - position, _directionToOwner) > 0f)
                {
                    base.Movement();
                }
                else
                {
                    Despawn();
                }
            }
        }

        private float GetDistanceToTarget()
        {
            if (UseHorizontalFacingDirection)
            {
                return TSValueEx.GetDifference(Owner.position.x, position.x);
            }
            else
            {
                return Vector3.Distance(Owner.position, position);
            }
        }

        private void FlickerColliderOnStop()
        {
            DeactivateCollider();
            // The collider is off for one fixed step and then back on, so targets already inside
            // it get a new contact on the way back.
            CoroutineNextTimer(Time.fixedDeltaTime, ActivateCollider);
        }
    }
}
