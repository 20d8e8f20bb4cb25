// Stand-in for DG.Tweening.Core.DOSetter<T> (DOTween plugin): writes the value a tween computed this frame.
namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
