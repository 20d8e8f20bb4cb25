namespace ObmeRix
{

    /// <summary> 수치 형식 </summary>
    public enum StatForm
    {
        /// <summary>
        /// Number is 1 and Percent is 2, so a zero field means None, not Number.
        /// </summary>
        None = 0,
        Number,     // 수치
        Percent,    // 퍼센트
    }

}
