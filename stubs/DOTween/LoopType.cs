// Stand-in for DG.Tweening.LoopType (DOTween plugin): how a looping tween starts its next cycle.
namespace DG.Tweening
{
    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Loops play forward, then backward, and so on.</summary>
        Yoyo,
    }
}
