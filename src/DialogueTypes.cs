namespace ObmeRix
{
    /// <summary>
    /// 대화 종류
    /// </summary>
    public enum DialogueTypes
    {
        None = 0,

        /// <summary>
        /// Conversation is 1, Unlock 2, Warning 3 and Lock 4, so Lock does not sit next to Unlock.
        /// </summary>
        Conversation,   // 대화
        Unlock,         // 잠금 해제
        Warning,        // 경고
        Lock,           // 잠금
    }
}
