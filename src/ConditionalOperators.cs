/*
 * Names the two ways to combine conditions, with None at zero.
 */
namespace ObmeRix
{
    public enum ConditionalOperators
    {
        None = 0,

        And,     // 그리고
        Or,      // 또는
    }
}
