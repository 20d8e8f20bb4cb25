namespace ObmeRix
{
    /// <summary>
    /// 소모품 종류
    /// </summary>
    public enum ConsumableTypes
    {
        None = 0,

        /// <summary>
        /// Scroll is 1 and Potion 2. DropObjectNames.Potion is 9, so the two do not match by
        /// number.
        /// </summary>
        Scroll,     // 주문서
        Potion,     // 물약
    }
}
