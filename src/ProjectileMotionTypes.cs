namespace ObmeRix
{
    /// <summary>
    /// How a projectile moves. Each projectile class reports its own type through Motion; None is
    /// 0 and is what the Projectile base reports.
    /// </summary>
    public enum ProjectileMotionTypes
    {
        None = 0,

        Linear,             // 직선
        Point,              // 지점
        AreaPoint,          // 영역 지점
        Parabola,           // 포물선
        Physics,            // 물리
        Homing,             // 유도
        Orbit,              // 공전
        Cone,               // 원뿔
        Bidirectional,      // 양방향
        Boomerang,          // 부메랑
        HorizontalBoomerang,// 수평 부메랑
        TargetBoomerang,    // 목표 부메랑
        HorizontalPatrol,   // 수평 순찰
        HorizontalTrack,    // 수평 추적
        TargetDirection,    // 목표 방향
    }
}
