namespace ObmeRix
{
    /// <summary>
    /// Each member after None names one kind of pickup shown in the world; values run 1 to 3 in
    /// order.
    /// </summary>
    public enum UIWorldAcquisitionNames
    {
        None,
        ItemDesign, // 아이템 설계도 획득
        RuneBox,    // 룬석 상자 개방
        TreasureBox, // 보물 상자 개방
    }
}
