namespace ObmeRix
{
    // 투사체 공격 시점
    public enum ProjectileAttackTimes
    {
        /// <summary>
        /// None is 0, so a projectile left unset reads as None, not OnSpawn.
        /// </summary>
        None = 0,
        OnSpawn,           // 스폰
        OnCollision,       // 충돌
        OnTimer,           // 타이머
        OnAnimationEvent,  // 애니메이션 이벤트
    }
}
