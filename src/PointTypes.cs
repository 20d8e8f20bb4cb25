/*
 * Names the reference points for an owner's character or projectile; None is zero.
 */
namespace ObmeRix
{
    // 포인트 타입
    public enum PointTypes
    {
        None = 0,
        OwnerCharacter,
        OwnerProjectile,
    }
}
