namespace ObmeRix
{
    /// <summary>
    /// How a text's style tags are written: UI keeps the TextMeshPro style tags; any other value
    /// turns them into colour tags (the developer GUI).
    /// </summary>
    public enum StringStyleType
    {
        None = 0,

        UI,     // TextMeshPro 스타일
    }
}
