// Stand-in for DG.Tweening.Core.Easing.EaseManager (DOTween plugin), kept internal: turns the time played
// inside one loop into the eased completion ratio (0 at the start value, 1 at the end value).
using System;

namespace DG.Tweening
{
    internal static class EaseManager
    {
        private const float HalfPi = (float)(Math.PI * 0.5);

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

            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine:
                    return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    {
                        float u = 1f - t;
                        return 1f - u * u * u;
                    }
                case Ease.InOutCubic:
                    {
                        if (t < 0.5f)
                        {
                            return 4f * t * t * t;
                        }
                        float u = 1f - t;
                        return 1f - 4f * u * u * u;
                    }
                case Ease.Unset:
                case Ease.OutQuad:
                default:
                    // OutQuad is also DOTween's default ease, used for Unset.
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
