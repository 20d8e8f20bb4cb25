// Stand-in for DG.Tweening.TweenCallback (DOTween plugin): the delegate type of every tween callback
// (onComplete, onUpdate, onStart, onKill).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
