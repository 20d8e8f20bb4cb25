/*
 * Circles a projectile around its owner's BodyPoint by setting its position directly each physics
 * tick. Radius and angular speed may grow or shrink over time. Projectiles with different Index
 * values start at spread-out angles.
 */
using UnityEngine;

namespace ObmeRix.Projectiles
{
    public class OrbitingProjectile : Projectile
    {
        public float InitialRotationSpeed;
        public float InitialRadius;
        public float RadiusAcceleration;
        public float SpeedAcceleration;
        public float AddAngleByIndexOnInit;

        public Transform _centerPoint;
        private float _currentRotationSpeed;
        private float _currentRadius;
        private float _angle;

        public override ProjectileMotionTypes Motion { get { return ProjectileMotionTypes.Orbit; } }

        public override void Initialization()
        {
            base.Initialization();
            _centerPoint = Owner.BodyPoint;
            _currentRotationSpeed = InitialRotationSpeed;
            _currentRadius = InitialRadius;
            // The per-index offset is in degrees and converted to radians, so 90 with Index 2
            // starts at π, opposite the first projectile.
            _angle = AddAngleByIndexOnInit * Index * Mathf.Deg2Rad;
        }

        public override void Movement()
        {
            // The center is read every tick, so the orbit follows the owner as it moves; z is kept
            // unchanged.
            float x = _centerPoint.position.x + Mathf.Cos(_angle) * _currentRadius;
            float y = _centerPoint.position.y + Mathf.Sin(_angle) * _currentRadius;

            transform.position = new Vector3(x, y, transform.position.z);
            _angle += _currentRotationSpeed * Time.fixedDeltaTime;

            // Keeps the angle below 2π for positive rotation speeds; a negative speed is not
            // wrapped.
            if (_angle >= Mathf.PI * 2f)
            {
                _angle -= Mathf.PI * 2f;
            }

            _currentRadius += RadiusAcceleration * Time.fixedDeltaTime;
            _currentRotationSpeed += SpeedAcceleration * Time.fixedDeltaTime;
        }
    }

}
