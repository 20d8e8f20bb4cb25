namespace ObmeRix
{
    /// <summary>
    /// 캐릭터 직업 종류
    /// </summary>
    public enum CharacterClasses
    {
        None,               // 없음

        MagicSwordman,      // 마검사(마법사, 검사의 혼합형)
        /// <summary>
        /// Hunter is 2 and Berserker 3 here, the reverse of CharacterNames, so an integer cast
        /// between them swaps the two.
        /// </summary>
        Hunter,             // 추적자
        Berserker,          // 광전사

        Nobody,             // 아무도 사용할 수 없는 도끼
        Anyone,             // 아무나 사용할 수 있는 도끼
    }
}
