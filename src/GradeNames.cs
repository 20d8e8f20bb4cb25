namespace ObmeRix
{
    /// <summary>
    /// Normal is 1 and Legendary 4; if grades are compared as numbers, keep this order.
    /// </summary>
    public enum GradeNames
    {
        None,

        Normal, //< 회색
        Magic,  //< 파랑
        Rare,   //< 노랑
        Legendary,  //< 빨강

        Epic,
        Expert,
        Special,
    }
}
