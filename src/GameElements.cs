/*
 * Elements numbered by position: Physical is 1 through Bleed at 9, then Frost at 10 through Wind
 * at 14, so Magical (2) and Magic (11) are different values.
 */
namespace ObmeRix
{
    public enum GameElements
    {
        None,

        Physical,
        Magical,
        Fire,
        Cold,
        Lightning,
        Poison,
        Darkness,
        Holy,
        Bleed,

        Frost,
        Magic,
        Water,
        Earth,
        Wind,
    }
}
