namespace ObmeRix
{
    /// <summary>
    /// 캐릭터의 종족(몬스터)
    /// </summary>
    public enum CharacterTypes
    {
        None = 0,

        /// <summary>
        /// None is 0; Human through Giant are 1 to 5 by position.
        /// </summary>
        Human,      // 인간
        Skeleton,   // 해골
        Beast,      // 짐승
        Vine,       // 넝쿨
        Ghost,      // 유령
        Giant,      // 거대
    }
}
