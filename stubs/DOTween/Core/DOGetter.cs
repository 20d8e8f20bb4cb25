// Stand-in for DG.Tweening.Core.DOGetter<T> (DOTween plugin): reads the current value a tween animates.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}
