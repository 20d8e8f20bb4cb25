// Stand-in for the motion of DOTween's DOJump / DOLocalJump, kept internal: the position moves linearly from
// its start to the end value while y also rises by jumpPower and falls back numJumps times (each jump an
// out-quad rise and in-quad fall, i.e. a parabola). DOLocalJump wraps it in a Sequence as DOTween does.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class JumpTweener : Tweener
    {
        private readonly DOGetter<Vector3> _getter;
        private readonly DOSetter<Vector3> _setter;
        private readonly Vector3 _endValue;
        private readonly float _jumpPower;
        private readonly int _numJumps;
        private Vector3 _from;

        public JumpTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _jumpPower = jumpPower;
            _numJumps = numJumps < 1 ? 1 : numJumps;
            this.duration = duration;
            easeType = Ease.Linear;
        }

        protected override void Startup()
        {
            _from = _getter();
        }

        protected override void Apply(float easedRatio)
        {
            Vector3 position = _from + (_endValue - _from) * easedRatio;
            float jumpPhase = easedRatio * _numJumps;
            float f = jumpPhase - (int)jumpPhase;
            if (easedRatio >= 1f || easedRatio <= 0f)
            {
                f = 0f;
            }
            position.y += _jumpPower * 4f * f * (1f - f);
            _setter(position);
        }
    }
}
