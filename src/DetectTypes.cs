/*
 * Lists target-pick rules; None has no explicit value, so it is zero.
 */
namespace ObmeRix
{
    public enum DetectTypes
    {
        None,            // 없음
        Nearest,
        Farthest,
        LowestLife,
        HighestLife,
    }
}
