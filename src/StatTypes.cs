namespace ObmeRix
{

    /// <summary> 스탯 타입 </summary>
    public enum StatTypes
    {
        /// <summary>
        /// An unset field holds None, which is 0. PowerByValue and LevelByValue are 1 and 2.
        /// </summary>
        None = 0,
        PowerByValue,    // 힘 by 수치
        LevelByValue,    // 레벨 by 수치
    }
}
