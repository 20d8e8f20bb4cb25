/*
 * Lists what a passive effect can target; None is zero.
 */
namespace ObmeRix
{
    // 패시브 타겟 타입
    public enum PassiveTargetTypes
    {
        None = 0,
        Owner,
        Target,
        Attacker,
        Projectile,
    }
}
