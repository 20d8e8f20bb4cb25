namespace ObmeRix
{
    /// <summary>
    /// Members come in Life and Resource pairs for each of fixed, max-percent and current-percent
    /// costs, so the pairs run 1–2, 3–4 and 5–6.
    /// </summary>
    public enum VitalConsumeTypes
    {
        None,

        FixedLife,                  // 고정
        FixedResource,              // 고정

        /// <summary>
        /// With a 20 percent cost and a max of 500, the cost is 100; a current-percent cost of 20
        /// percent at 300 current is 60.
        /// </summary>
        MaxLifePercent,             // 최대치 비례
        MaxResourcePercent,         // 최대치 비례

        CurrentLifePercent,         // 현재치 비례
        CurrentResourcePercent,     // 현재치 비례
    }
}
