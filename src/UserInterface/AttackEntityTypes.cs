namespace ObmeRix.UserInterface
{
    /// <summary>
    /// The kind of attack entity a hitmark is delivered by. None is 0.
    /// </summary>
    public enum AttackEntityTypes
    {
        None = 0,

        Area,       // 공격 범위
        Projectile, // 발사체
    }
}
