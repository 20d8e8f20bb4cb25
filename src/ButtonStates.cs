namespace ObmeRix
{
    /// <summary>
    /// 버튼 입력 상태
    /// </summary>
    public enum ButtonStates
    {
        /// <summary>
        /// Off is 0, the value of a field never assigned; ButtonDown, ButtonPressed and ButtonUp
        /// are 1 to 3.
        /// </summary>
        Off = 0,        // 입력 없음
        ButtonDown,     // 누름
        ButtonPressed,  // 누르고 있음
        ButtonUp,       // 뗌
    }
}
