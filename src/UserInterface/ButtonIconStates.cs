namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 버튼 아이콘 상태
    /// </summary>
    public enum ButtonIconStates
    {
        /// <summary>
        /// Members are implicit from 0, so None is 0.
        /// </summary>
        None,

        Enter,
        Exit,
        Lock,
        Unlock,
        Click,
        MouseOver,
    }
}
