namespace ObmeRix
{
    /// <summary>
    /// How a text's style tags are written: UI keeps the TextMeshPro style tags.
    /// </summary>
    public enum StringStyleType
    {
        UI,     // TextMeshPro 스타일
    }
}
