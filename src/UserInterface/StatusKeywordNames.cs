/*
 * Holds only None, so its sole defined value is zero.
 */
namespace ObmeRix.UserInterface
{
    public enum StatusKeywordNames
    {
        None,

    }
}
