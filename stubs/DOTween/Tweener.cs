// Stand-in for DG.Tweening.Tweener (DOTween plugin): a tween that animates one value from its start value
// (read when the tween starts) to an end value.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
    }
}
