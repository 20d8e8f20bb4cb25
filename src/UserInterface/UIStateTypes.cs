namespace ObmeRix.UserInterface
{
    /// <summary>
    /// None is 0, so a default value is the state the note calls impossible; a real state must be
    /// set to Activate or Deactivate.
    /// </summary>
    public enum UIStateTypes
    {
        None,           // 있을 수 없는 기본 값

        Activate,       // 활성화
        Deactivate,     // 비활성화
    }
}
