/*
 * Moves a projectile back and forth along the ground and turns it around at ledges, walls and the
 * edge of its patrol range. Each physics tick, the base update runs first. Unless movement is
 * forbidden or the projectile is inactive, a probe point is then placed just ahead of the collider
 * in the direction of travel. That point is checked for missing ground, a wall and distance from
 * spawn. Any one of these reverses Direction through SetDirection, so the base class carries out
 * the actual motion.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
    public class HorizontalPatrolProjectile : Projectile
    {
        public float PatrolDistance;
        public bool UseAvoidFalling;
        public Vector3 DetectFallingOffset;
        public float DetectRaycastLength;

        public bool UseRandomFlipOnInit;

        private float _moveDistance;

        public override ProjectileMotionTypes Motion { get { return ProjectileMotionTypes.HorizontalPatrol; } }

        /// <summary>
        /// On init, when UseRandomFlipOnInit is set and TSRandomEx.GetBoolValue returns true, the
        /// starting direction is reversed one frame later through CoroutineNextFrame rather than
        /// immediately.
        /// </summary>
        public override void Initialization()
        {
            base.Initialization();

            if (UseRandomFlipOnInit)
            {
                if (TSRandomEx.GetBoolValue())
                {
                    CoroutineNextFrame(FlipDirection);
                }
            }
        }

        public override void PhysicsUpdate()
        {
            base.PhysicsUpdate();

            if (MovementForbidden || IsActive == false)
            {
                return;
            }

            SetRaycastOriginPosition();

            // The || short-circuits, so checks stop at the first hit and the direction flips at
            // most once per tick.
            if (CheckForHoles() || CheckForWall() || CheckOutOfDistance())
            {
                FlipDirection();
            }
        }

        /// <summary>
        /// The probe sits half the collider width plus DetectFallingOffset.x ahead of the center,
        /// for example width 1 and offset 0.2 puts it 0.7 ahead; Direction.x of zero counts as
        /// facing left.
        /// </summary>
        private void SetRaycastOriginPosition()
        {
            float absFewXPlus = (ProjectileCollider.bounds.size.x * 0.5f) + DetectFallingOffset.x;
            float y = DetectFallingOffset.y;

            if (Direction.x > 0)
            {
                _raycastOrigin = (Vector2)position + new Vector2(absFewXPlus, y);
            }
            else
            {
                _raycastOrigin = (Vector2)position + new Vector2(-absFewXPlus, y);
            }
        }

        /// <summary>
        /// Casts down from the probe; no Obstacles hit within DetectRaycastLength means there is no
        /// floor ahead.
        /// </summary>
        private bool CheckForHoles()
        {
            if (Physics2D.Raycast(_raycastOrigin, -transform.up, DetectRaycastLength, TSLayers.Mask.Obstacles))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Casts horizontally from the probe toward the direction of travel, using the same length
        /// as the ground check.
        /// </summary>
        private bool CheckForWall()
        {
            if (Direction.x > 0)
            {
                if (Physics2D.Raycast(_raycastOrigin, Vector3.right, DetectRaycastLength, TSLayers.Mask.Obstacles))
                {
                    return true;
                }
            }
            else
            {
                if (Physics2D.Raycast(_raycastOrigin, Vector3.left, DetectRaycastLength, TSLayers.Mask.Obstacles))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares only the x axis against _spawnPosition, using the value GetDifference returns,
        /// so vertical travel never counts toward PatrolDistance.
        /// </summary>
        private bool CheckOutOfDistance()
        {
            _moveDistance = _spawnPosition.x.GetDifference(position.x);
            return _moveDistance > PatrolDistance;
        }

        private void FlipDirection()
        {
            SetDirection(Direction.FlipX());
        }

        /// <summary>
        /// In the editor while not playing, draws the ground probe on the right-hand side only.
        /// </summary>
        private void OnDrawGizmosSelected()
        {
            if (Application.isPlaying == false)
            {
                float absFewXPlus = (ProjectileCollider.bounds.size.x * 0.5f) + DetectFallingOffset.x;
                float y = DetectFallingOffset.y;

                Vector3 from = position + new Vector3(absFewXPlus, y);
                Vector3 to = from + (-transform.up * DetectRaycastLength);
                TSGizmoEx.DrawGizmoLine(from, to, TSColors.Dev);
                TSGizmoEx.DrawGizmoCross(from, 0.2f, TSColors.Dev);
                TSGizmoEx.DrawGizmoCross(to, 0.2f, TSColors.Dev);
            }
        }
    }

}
