// Stand-in for DOTween's internal TweenManager (DOTween plugin), kept internal: the list of live tweens,
// ticked once a frame from UnityEngine.Engine.AfterUpdate with Time.deltaTime. A tween whose target Object was
// destroyed is killed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        private static readonly List<Tween> s_tweens = new List<Tween>();

        static TweenManager()
        {
            Engine.AfterUpdate += Update;
        }

        public static void Add(Tween tween)
        {
            s_tweens.Add(tween);
        }

        public static void Remove(Tween tween)
        {
            s_tweens.Remove(tween);
        }

        /// <summary>Copy of the live tweens, so callers may kill tweens while walking it.</summary>
        public static List<Tween> Snapshot()
        {
            return new List<Tween>(s_tweens);
        }

        private static void Update()
        {
            foreach (Tween tween in Snapshot())
            {
                if (!tween.active)
                {
                    continue;
                }
                if (tween.TargetDestroyed)
                {
                    tween.Kill();
                    continue;
                }
                tween.Tick(Time.deltaTime);
            }
        }
    }
}
