// Stand-in for DG.Tweening.TweenExtensions (DOTween plugin): control calls on a created tween (kill, play).
// Calls on a killed tween do nothing. Nothing here pauses a tween, so Play has none to resume.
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
            return t;
        }
    }
}
