// Stand-in for DG.Tweening.DOTween (DOTween plugin): creates generic tweens and sequences and kills tweens by
// target. Tweens start playing on the next frame.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Register(new ValueTweener<float>(getter, setter, endValue, duration,
                (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Register(new ValueTweener<Vector3>(getter, setter, endValue, duration,
                (a, b, t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t)));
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

        /// <summary>Kills every live tween whose target is targetOrId (no tween here has an id). Returns how many.</summary>
        public static int Kill(object targetOrId)
        {
            if (targetOrId == null)
            {
                return 0;
            }
            int count = 0;
            foreach (Tween tween in TweenManager.Snapshot())
            {
                if (tween.active && Equals(tween.target, targetOrId))
                {
                    tween.Kill();
                    count++;
                }
            }
            return count;
        }

        /// <summary>Kills every tween without calling any callback.</summary>
        public static void Clear()
        {
            foreach (Tween tween in TweenManager.Snapshot())
            {
                tween.active = false;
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
