namespace ObmeRix
{
    /// <summary>
    /// 재화 종류
    /// </summary>
    public enum CurrencyNames
    {
        None = 0,

        /// <summary>
        /// Gold 1 and MagicStone 2 match DropObjectNames, but RubyKey's 3 is Obsidian there.
        /// </summary>
        Gold,           // 금화
        MagicStone,     // 마석
        RubyKey,        // 루비 열쇠
    }
}
