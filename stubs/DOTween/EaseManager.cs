// Stand-in for DG.Tweening.Core.Easing.EaseManager (DOTween plugin), kept internal: turns the time played
// inside one loop into the eased completion ratio (0 at the start value, 1 at the end value).
namespace DG.Tweening
{
    internal static class EaseManager
    {
        public static float Evaluate(Ease ease, float time, float duration)
        {
            if (duration <= 0f)
            {
                return 1f;
            }

            float t = time / duration;
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }

            if (ease == Ease.Linear)
            {
                return t;
            }
            // OutQuad, also DOTween's default ease, used for Unset.
            return 1f - (1f - t) * (1f - t);
        }
    }
}
