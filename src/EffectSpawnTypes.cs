namespace ObmeRix
{
    /// <summary>
    /// 효과 도색 종류
    /// </summary>
    public enum EffectSpawnTypes
    {
        /// <summary>
        /// Sequentially is 0 and therefore the default, unlike the enums here whose 0 is None.
        /// </summary>
        Sequentially = 0,
        Randomly,       // 무작위
        Designated,     // 지정
    }
}
