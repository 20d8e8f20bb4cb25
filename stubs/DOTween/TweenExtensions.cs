// Stand-in for DG.Tweening.TweenExtensions (DOTween plugin): control calls on a created tween (kill, play,
// pause, restart, complete) and its state queries. Calls on a killed tween do nothing.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>Kills the tween; with complete true it first jumps to its end and fires onComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (complete)
            {
                t.CompleteNow();
            }
            t.Kill();
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.isComplete)
            {
                t.isPlaying = true;
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active)
            {
                t.isPlaying = false;
            }
            return t;
        }

        /// <summary>Back to the start values and playing again.</summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active)
            {
                return;
            }
            t.Rewind(includeDelay);
            t.isPlaying = true;
        }

        /// <summary>Jumps to the end and fires onComplete (does nothing for infinite loops).</summary>
        public static void Complete(this Tween t)
        {
            if (t != null)
            {
                t.CompleteNow();
            }
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.isPlaying;
        }
    }
}
