// Stand-in for DG.Tweening.Sequence (DOTween plugin): a tween that plays other tweens on its own timeline.
// Nested tweens stop being ticked on their own; the sequence moves each one to its local time (its start
// values are read when the sequence first reaches it). Sequences ease linearly unless SetEase is called.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private sealed class Child
        {
            public float Start;
            public Tween Tween;
            public bool Reached;
        }

        private readonly List<Child> _children = new List<Child>();

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (t == null || !t.active || t.isSequenced)
            {
                return this;
            }
            TweenManager.Remove(t);
            t.isSequenced = true;
            _children.Add(new Child { Start = atPosition, Tween = t });
            float end = atPosition + t.FullDuration;
            if (end > duration)
            {
                duration = end;
            }
            return this;
        }

        protected override void Startup()
        {
        }

        protected override void Apply(float easedRatio)
        {
            float time = easedRatio * duration;
            for (int i = 0; i < _children.Count; i++)
            {
                Child child = _children[i];
                if (!child.Tween.active || (time < child.Start && !child.Reached))
                {
                    continue;
                }
                child.Reached = true;
                child.Tween.EnsureStartup();
                child.Tween.Goto(time - child.Start);
            }
        }
    }
}
