// Stand-in for DG.Tweening.Core.TweenerCore<T1, T2, TPlugOptions> (DOTween plugin), kept internal: the tweener
// made by DOTween.To and the shortcuts. It reads the start value through the getter when the tween starts,
// then writes start + (end - start) * ratio through the setter.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerpUnclamped;
        private readonly T _endValue;
        private T _from;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerpUnclamped)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerpUnclamped = lerpUnclamped;
            this.duration = duration;
        }

        protected override void Startup()
        {
            _from = _getter();
        }

        protected override void Apply(float easedRatio)
        {
            _setter(_lerpUnclamped(_from, _endValue, easedRatio));
        }
    }
}
