namespace ObmeRix
{
    /// <summary>
    /// 순간이동 위치를 정하는 방식.
    /// </summary>
    public enum BlinkTypes
    {
        None = 0,
        Target,             // 목표 위치
        TargetGround,       // 목표 아래의 지면
        Direction,          // 지정 방향과 거리
        DesignedPoints,     // 위치 그룹(PositionGroup)의 지점
    }
}
