namespace ObmeRix
{

    /// <summary> 수치 증감 타입 </summary>
    public enum StatModType
    {
        None = 0,

        Flat,
        PercentAdd,     // 합연산 %
        PercentMult,    // 곱연산 %
        Use,            // 소비 (중첩수도 포함)

        /// <summary>
        /// Once and DiminishingReturns follow Use as 5 and 6. The blank line adds no gap.
        /// </summary>
        Once,               // NOTE: 1회만 해금 - 수치가 중첩이 되더라도 비율계수만 올라가고 능력치는 1번만 오른다
        DiminishingReturns, // 감소

        PercentPoint,
    }
}
