// Stand-in for DG.Tweening.TweenSettingsExtensions (DOTween plugin): chained settings and callbacks on a new
// tween. Each returns the tween itself.
namespace DG.Tweening
{
    /// <summary>
    /// Each setter writes one field and returns the tween; a null tween passes through, and
    /// SetLoops stores 0 as 1 and any negative as -1.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.easeType = ease;
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.isSequenced)
            {
                t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null)
            {
                t.delay = delay;
            }
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null)
            {
                t.target = target;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }
    }
}
