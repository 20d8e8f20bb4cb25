/*
 * Chooses between scaled and unscaled time; Scaled is the zero default.
 */
namespace ObmeRix.Feedbacks
{
    public enum TimescaleModes
    {
        Scaled,
        Unscaled,
    }
}
