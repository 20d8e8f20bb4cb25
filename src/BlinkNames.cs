namespace ObmeRix
{
    /// <summary>
    /// 순간이동(BlinkEntity)의 이름. BlinkSystem이 이 이름으로 엔티티를 찾습니다.
    /// </summary>
    public enum BlinkNames
    {
        None = 0,
        Target,     // 목표 주변으로 순간이동
    }
}
