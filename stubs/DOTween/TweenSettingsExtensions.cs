// Stand-in for DG.Tweening.TweenSettingsExtensions (DOTween plugin): chained settings and callbacks on a new
// tween. Each returns the tween itself.
namespace DG.Tweening
{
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

        /// <summary>loops -1 plays forever; 0 counts as 1.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.isSequenced)
            {
                t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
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

        /// <summary>With isIndependentUpdate true the tween ignores Time.timeScale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null)
            {
                t.isIndependentUpdate = isIndependentUpdate;
            }
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null)
            {
                t.autoKill = autoKillOnCompletion;
            }
            return t;
        }

        /// <summary>The end value is added to the start value read when the tween starts.</summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null)
            {
                t.isRelative = isRelative;
            }
            return t;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            if (t != null)
            {
                t.id = objectId;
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

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onStart = action;
            }
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onUpdate = action;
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

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onKill = action;
            }
            return t;
        }
    }
}
