// Stand-in for DG.Tweening.DOTween (DOTween plugin): creates generic tweens and sequences, holds the defaults
// new tweens take, and kills tweens by target or id. Tweens start playing on the next frame.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;
        public static LoopType defaultLoopType = LoopType.Restart;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Register(new ValueTweener<float>(getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t,
                (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Register(new ValueTweener<Vector2>(getter, setter, endValue, duration,
                (a, b, t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t),
                (a, b) => new Vector2(a.x + b.x, a.y + b.y)));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Register(new ValueTweener<Vector3>(getter, setter, endValue, duration,
                (a, b, t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t),
                (a, b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z)));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Register(new ValueTweener<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));
        }

        /// <summary>Tweens the alpha of a Color value only; the other channels keep what the getter gives
        /// each frame.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return To(() => getter().a, a =>
            {
                Color c = getter();
                c.a = a;
                setter(c);
            }, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        /// <summary>Kills every live tween whose target or id is targetOrId. Returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            int count = 0;
            foreach (Tween tween in TweenManager.Snapshot())
            {
                if (tween.active && (Equals(tween.target, targetOrId) || Equals(tween.id, targetOrId)))
                {
                    if (complete)
                    {
                        tween.CompleteNow();
                    }
                    tween.Kill();
                    count++;
                }
            }
            return count;
        }

        public static int KillAll(bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in TweenManager.Snapshot())
            {
                if (tween.active)
                {
                    if (complete)
                    {
                        tween.CompleteNow();
                    }
                    tween.Kill();
                    count++;
                }
            }
            return count;
        }

        /// <summary>Kills every tween without calling any callback.</summary>
        public static void Clear(bool destroy = false)
        {
            foreach (Tween tween in TweenManager.Snapshot())
            {
                tween.active = false;
                tween.isPlaying = false;
                TweenManager.Remove(tween);
            }
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            TweenManager.Add(tween);
            return tween;
        }
    }
}
