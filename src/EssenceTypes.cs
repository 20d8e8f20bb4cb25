namespace ObmeRix
{
    /// <summary>
    /// 정수 종류
    /// </summary>
    public enum EssenceTypes
    {
        /// <summary>
        /// None is 0; Life, Light, Transcendence and RelicSynergy are 1 to 4.
        /// </summary>
        None,

        /// <summary>생명, 성장</summary>
        Life,

        /// <summary>빛, 성스러움, 인도</summary>
        Light,

        /// <summary>초월, 차원이동</summary>
        Transcendence,

        /// <summary>유산 강화</summary>
        RelicSynergy,
    }
}
