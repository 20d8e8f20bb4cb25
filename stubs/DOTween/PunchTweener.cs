// Stand-in for DOTween's punch tweens (DOPunchPosition / DOPunchScale), kept internal: the value swings from
// its start value toward start + punch, back past the start by elasticity, and so on with shrinking strength,
// and ends on the start value. The number of swings is vibrato per second of duration (at least 2 segments).
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class PunchTweener : Tweener
    {
        private readonly DOGetter<Vector3> _getter;
        private readonly DOSetter<Vector3> _setter;
        private readonly Vector3 _punch;
        private readonly float[] _points;
        private Vector3 _from;

        public PunchTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            _getter = getter;
            _setter = setter;
            _punch = punch;
            this.duration = duration;

            if (elasticity < 0f)
            {
                elasticity = 0f;
            }
            else if (elasticity > 1f)
            {
                elasticity = 1f;
            }

            int segments = Math.Max(2, (int)Math.Round(vibrato * duration));
            // Offsets (in units of punch) at the segment boundaries: 0, +1, -e*s2, +s3, ... , 0.
            _points = new float[segments + 1];
            for (int k = 1; k < segments; k++)
            {
                float strength = (float)(segments - k) / (segments - 1);
                _points[k] = (k % 2 == 1) ? strength : -strength * elasticity;
            }
        }

        protected override void Startup()
        {
            _from = _getter();
        }

        protected override void Apply(float easedRatio)
        {
            float r = easedRatio < 0f ? 0f : (easedRatio > 1f ? 1f : easedRatio);
            int segments = _points.Length - 1;
            float scaled = r * segments;
            int index = Math.Min((int)scaled, segments - 1);
            float local = scaled - index;
            float offset = _points[index] + (_points[index + 1] - _points[index]) * local;
            _setter(_from + _punch * offset);
        }
    }
}
