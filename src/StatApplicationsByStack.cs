namespace ObmeRix
{
    /// <summary> 수치 적용 방식 by 중첩 </summary>
    public enum StatApplicationsByStack
    {
        /// <summary>
        /// Multi is 1 and Pow is 2. A field left at 0 reads as None.
        /// </summary>
        None = 0,
        Multi,  // 곱
        Pow,    // 제곱
    }
}
