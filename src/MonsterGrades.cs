/*
 * Monster grades with implicit values, from Normal at 1 to Red at 6.
 */
namespace ObmeRix {
    public enum MonsterGrades {
        None,

        Normal,
        Elite,
        Unique,

        Boss,

        Blue,
        Red,
    }
}
