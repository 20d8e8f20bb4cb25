/*
 * Moves a projectile in a straight line by setting Rigidbody2D velocity each physics tick. Gravity
 * scale and speed change are applied on that same tick. A projectile whose speed has turned
 * negative is despawned on reaching its owner.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
    public class LinearProjectile : Projectile
    {
        public override ProjectileMotionTypes Motion { get { return ProjectileMotionTypes.Linear; } }

        public override void Movement()
        {
            // Velocity is a tenth of _speed, so _speed 50 facing right gives 5 units per second;
            // negative _speed sends it backward along Direction.
            RigidBody.velocity = Direction * _speed * 0.1f;

            if (UseGravity)
            {
                RigidBody.gravityScale = GravityValue;
            }
            else
            {
                RigidBody.gravityScale = 0;
            }

            // Acceleration here is per second, unlike a per-tick addition.
            if (Acceleration.IsZero() == false)
            {
                _speed += Acceleration * Time.fixedDeltaTime;
            }

            SetFacingRightByDirection();

            if (ReverseSpeedForOwenrDespawn)
            {
                if (_speed < 0 && _owner != null)
                {
                    // Despawns once the returning projectile is within 0.5 units of its owner.
                    if (Vector2.Distance(_owner.position, transform.position) < 0.5f)
                    {
                        Despawn();
                    }
                }
            }
        }

        public override void StopMovement()
        {
            base.StopMovement();
            RigidBody.velocity = Vector2.zero;
        }

        private void MovementOld()
        {
            _movement = Direction * (_speed * 0.1f) * Time.fixedDeltaTime;

            if (UseGravity)
            {
                _movement.y -= GravityValue * RAYCAST_SKIN_SECURITY;
            }

            Velocity = _movement;

            transform.Translate(_movement, Space.World);

            _speed += Acceleration * Time.fixedDeltaTime;
        }
    }

}
