namespace ObmeRix
{
    /// <summary>
    /// Which vitals an attack entity hits. None is 0 and hits nothing.
    /// </summary>
    public enum AttackTargetTypes
    {
        None = 0,

        Area,       // 공격 범위에 들어온 모든 대상
        Target,     // 지정된 대상만
    }
}
