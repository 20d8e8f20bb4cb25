namespace ObmeRix
{
    public enum CursorStates
    {
        /// <summary>
        /// None (0) is distinct from Normal (1). An unset field holds None.
        /// </summary>
        None = 0,       // 없음
        Normal,         // 일반
        HandGrab,       // 손잡이
        UnlockRelic,    // 유산 풀기
        Salvage,        // 폐기
    }
}
