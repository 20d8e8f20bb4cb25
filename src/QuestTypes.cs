namespace ObmeRix
{
    // 퀘스트 종류
    public enum QuestTypes
    {
        /// <summary>
        /// Main is 1 and Field is 5. None at 0 covers any unset field.
        /// </summary>
        None = 0,
        Main,       // 메인
        Sub,        // 서브
        Required,   // 의뢰
        Hunting,    // 헌팅
        Field
    }
}
