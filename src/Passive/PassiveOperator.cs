/*
 * Lists comparison operators for passive checks, with None as the zero default.
 */
namespace ObmeRix.Passive
{
    public enum PassiveOperator
    {
        None,

        Under,
        Over,
        Equal,
        Below,
        More,
    }

}
