/*
 * Kinds of projectile collider response: none, hit, stop or deceleration.
 */
namespace ObmeRix.Projectiles
{
    public enum ProjectileColliderTypes
    {
        None,
        Hit,
        Stop,
        Deceleration,
    }
}
