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
        private static readonly List<Tween> s_tickBuffer = new List<Tween>();

        public static void Add(Tween tween)
        {
            s_tweens.Add(tween);
            // Subscribing again is harmless and keeps tweens running if the frame driver was reset.
            Engine.AfterUpdate -= Update;
            Engine.AfterUpdate += Update;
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
            s_tickBuffer.Clear();
            s_tickBuffer.AddRange(s_tweens);
            for (int i = 0; i < s_tickBuffer.Count; i++)
            {
                Tween tween = s_tickBuffer[i];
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
            s_tickBuffer.Clear();
        }
    }
}
