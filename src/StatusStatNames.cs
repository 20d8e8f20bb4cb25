namespace ObmeRix
{

    public enum StatusStatNames
    {
        /// <summary>
        /// Physical through CoolTime are 1 to 5. New kinds go after CoolTime to keep stored values.
        /// </summary>
        None = 0,
        Physical,   // 물리
        Magic,      // 마법
        Critical,   // 치명타
        Speed,      // 속도
        CoolTime,   // 쿨타임
    }

}
