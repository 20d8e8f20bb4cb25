namespace ObmeRix
{
    /// <summary>
    /// Keys of the plain interaction strings; the member name is the string key.
    /// </summary>
    public enum EStringKey
    {
        Pickup,     // 줍기
        Talk,       // 대화
    }
}
