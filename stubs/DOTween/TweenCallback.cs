// Stand-in for DG.Tweening.TweenCallback (DOTween plugin): the delegate type of every tween callback
// (onComplete).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
