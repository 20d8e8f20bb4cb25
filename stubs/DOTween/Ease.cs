// Stand-in for DG.Tweening.Ease (DOTween plugin): the easing curve a tween plays along. Only the curves the
// project and this stand-in use; each one is evaluated for real by EaseManager.
namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
    }
}
