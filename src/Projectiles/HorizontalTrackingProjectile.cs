/*
 * Drives a projectile horizontally toward a target found by a child DetectSystem. When there is no
 * target, it keeps moving the way it faces. Each tick it picks left, right or stop from the
 * target's x position. It then writes the velocity straight to the Rigidbody2D.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
    public class HorizontalTrackingProjectile : Projectile
    {
        public DetectSystem DetectSystem;
        [Tooltip("최소 거리보다 목표와의 거리가 짧다면 움직이지 않습니다.")]
        public float MinDistance;

        public override ProjectileMotionTypes Motion { get { return ProjectileMotionTypes.HorizontalTrack; } }

        public override void AutoGetComponents()
        {
            DetectSystem = GetComponentInChildren<DetectSystem>();
        }

        /// <summary>
        /// A target that is dead or has no collider from GetNotGuardCollider is dropped and a new
        /// detection is requested; the early return leaves the Rigidbody velocity from the previous
        /// tick unchanged.
        /// </summary>
        public override void Movement()
        {
            if (_targetVital != null)
            {
                if (_targetVital.IsAlive == false)
                {
                    _targetVital = null;
                    DetectSystem?.DoDetect();
                    return;
                }

                Collider2D hitCollider = _targetVital.GetNotGuardCollider();
                if (hitCollider == null)
                {
                    _targetVital = null;
                    DetectSystem?.DoDetect();
                    return;
                }

                // Only the x gap matters, so a target directly above or below within MinDistance
                // halts horizontal movement.
                if (hitCollider.transform.position.x.GetDifference(position.x) > MinDistance)
                {
                    if (hitCollider.transform.position.x > position.x)
                    {
                        Direction = Vector3.right;
                    }
                    else if (hitCollider.transform.position.x < position.x)
                    {
                        Direction = Vector3.left;
                    }
                    else
                    {
                        Direction = Vector3.zero;
                    }
                }
                else
                {
                    Direction = Vector3.zero;
                }
            }
            else
            {
                // Without a target, the projectile keeps heading the way it faces and asks for
                // detection every tick until one is found.
                if (_isFacingRight)
                {
                    Direction = Vector3.right;
                }
                else
                {
                    Direction = Vector3.left;
                }
                DetectSystem?.DoDetect();
            }

            // Speed is scaled by fixedDeltaTime before use as a velocity, so Speed 100 at 0.02
            // gives 2 units per second; Acceleration is added once per tick, not scaled by time.
            _movement = Direction * Speed * Time.fixedDeltaTime;

            Velocity = _movement;

            RigidBody.velocity = Velocity;

            Speed += Acceleration;

            SetFacingRightByDirection();
        }

        /// <summary>
        /// Clears velocity after the base hit handling so the projectile does not keep sliding.
        /// </summary>
        public override void Hit()
        {
            base.Hit();

            RigidBody.velocity = Vector2.zero;
        }
    }

}
