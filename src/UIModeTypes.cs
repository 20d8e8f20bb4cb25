/*
 * UI display modes Default, Preview and Order, after a None zero value.
 */
namespace ObmeRix
{
    public enum UIModeTypes
    {
        None,

        Default,
        Preview,
        Order,
    }
}
