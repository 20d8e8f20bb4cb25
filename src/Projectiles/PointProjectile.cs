/*
 * Makes a projectile that stays where it is placed: speed and acceleration are set to zero and
 * Movement does nothing.
 */
using UnityEngine;

namespace ObmeRix.Projectiles
{
    public class PointProjectile : Projectile
    {
        public override ProjectileMotionTypes Motion { get { return ProjectileMotionTypes.Point; } }

        public override void AutoSetting()
        {
            Speed = 0;
            Acceleration = 0;
        }

        public override void Movement()
        {
        }
    }

}
