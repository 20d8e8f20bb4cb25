namespace ObmeRix
{
    /// <summary>
    /// 효과 방향 종류
    /// </summary>
    public enum EffectFacingTypes
    {
        None = 0,

        /// <summary>
        /// None is 0; Random, Owner and ReverseOwner are 1 to 3.
        /// </summary>
        Random,         // 무작위
        Owner,          // 주인 방향
        ReverseOwner,   // 주인 반대 방향
    }
}
