namespace ObmeRix
{
    /// <summary>
    /// Keys of the plain interaction strings; the member name is the string key.
    /// </summary>
    public enum EStringKey
    {
        None = 0,

        Pickup,     // 줍기
        Talk,       // 대화
    }
}
