/*
 * Lists projectile hit kinds: none, collision, one-way and target.
 */
namespace ObmeRix.Projectiles
{
    public enum ProjectileHitTypes
    {
        None,
        Collision,
        Oneway,
        Target,
    }
}
