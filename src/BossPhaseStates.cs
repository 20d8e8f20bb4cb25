namespace ObmeRix
{
    /// <summary>
    /// 보스 페이즈. 값이 1씩 이어져야 합니다(BossCharacterPhase가 현재 값 + 1을 다음 페이즈로 찾습니다).
    /// Phase1이 1이고, 애니메이터의 페이즈 파라미터는 값 - 1(Phase1 = 0)입니다.
    /// </summary>
    public enum BossPhaseStates
    {
        None = 0,
        Phase1,
        Phase2,
        Phase3,
    }
}
