namespace ObmeRix.Data
{
    /// <summary>
    /// 캐릭터 상태 이름을 한곳에서 부르기 위한 모음.
    /// 각 값은 ObmeRix 네임스페이스의 열거형과 같은 값이므로 TSCharacter.ConditionState와 바로 비교할 수 있습니다.
    /// </summary>
    public static class CharacterStates
    {
        public static class CharacterConditions
        {
            public const ObmeRix.CharacterConditions Normal = ObmeRix.CharacterConditions.Normal;
        }
    }
}
