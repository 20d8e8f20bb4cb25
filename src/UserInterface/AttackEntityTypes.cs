namespace ObmeRix.UserInterface
{
    /// <summary>
    /// The kind of attack entity a hitmark is delivered by.
    /// </summary>
    public enum AttackEntityTypes
    {
        Area,       // 공격 범위
        Projectile, // 발사체
    }
}
