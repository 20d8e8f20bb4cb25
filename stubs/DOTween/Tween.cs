// Stand-in for DG.Tweening.Tween (DOTween plugin): the base of every tween and sequence. It keeps the play
// state (delay, loops, ease, complete, paused, killed) and moves its own time each frame when the
// TweenManager ticks it from UnityEngine.Engine.AfterUpdate. Subclasses capture their start values when
// the tween first starts (after its delay) and apply the eased ratio of the current loop.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// <summary>The object the tween animates (set by shortcuts and SetTarget). A destroyed
        /// UnityEngine.Object target kills the tween.</summary>
        public object target;

        public TweenCallback onComplete;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        // Unset eases as OutQuad, DOTween's default.
        internal Ease easeType;

        internal bool active = true;
        internal bool isComplete;
        internal bool isSequenced;
        internal bool isPaused;

        private bool _startupDone;
        private float _elapsedDelay;
        private float _elapsed;

        /// <summary>Length of the played part with all loops (infinite loops: PositiveInfinity).</summary>
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        internal bool TargetDestroyed
        {
            get
            {
                UnityEngine.Object unityTarget = target as UnityEngine.Object;
                return !ReferenceEquals(unityTarget, null) && unityTarget == null;
            }
        }

        /// <summary>Captures the start values; called once, when the tween starts after its delay.</summary>
        protected abstract void Startup();

        /// <summary>Applies the eased ratio (0 = start, 1 = end) of the current loop.</summary>
        protected abstract void Apply(float easedRatio);

        internal void EnsureStartup()
        {
            if (!_startupDone)
            {
                _startupDone = true;
                Startup();
            }
        }

        /// <summary>Advances the tween by deltaTime seconds (already chosen scaled or unscaled).</summary>
        internal void Tick(float deltaTime)
        {
            if (!active || isComplete || isPaused)
            {
                return;
            }

            if (_elapsedDelay < delay)
            {
                _elapsedDelay += deltaTime;
                if (_elapsedDelay < delay)
                {
                    return;
                }
                deltaTime = _elapsedDelay - delay;
                _elapsedDelay = delay;
            }

            EnsureStartup();
            bool finished = Goto(_elapsed + deltaTime);
            if (finished)
            {
                Finish();
            }
        }

        /// <summary>Moves to the given time of the played part (without delay) and applies the value.
        /// Returns true when that time is at or past the end of the last loop.</summary>
        internal bool Goto(float time)
        {
            bool finished = false;
            int loopIndex;
            float position;

            if (time < 0f)
            {
                time = 0f;
            }

            if (loops >= 0 && time >= FullDuration)
            {
                finished = true;
                time = FullDuration;
                loopIndex = loops > 0 ? loops - 1 : 0;
                position = duration;
            }
            else if (duration <= 0f)
            {
                loopIndex = 0;
                position = 0f;
            }
            else
            {
                loopIndex = (int)(time / duration);
                position = time - loopIndex * duration;
            }
            _elapsed = time;

            if (loopType == LoopType.Yoyo && (loopIndex % 2) == 1)
            {
                position = duration - position;
            }

            float ratio = duration > 0f ? EaseManager.Evaluate(easeType, position, duration) : (position > 0f || finished ? 1f : 0f);
            if (duration <= 0f && loopType == LoopType.Yoyo && (loopIndex % 2) == 1)
            {
                ratio = 0f;
            }
            Apply(ratio);
            return finished;
        }

        internal void Finish()
        {
            isComplete = true;
            Invoke(onComplete);
            if (!isSequenced)
            {
                Kill();
            }
        }

        /// <summary>Jumps to the end (if it has one) and fires onComplete, once.</summary>
        internal void CompleteNow()
        {
            if (!active || isComplete || loops < 0)
            {
                return;
            }
            EnsureStartup();
            Goto(FullDuration);
            Finish();
        }

        /// <summary>Goes back to the start values (if started) and to before the delay, and pauses.</summary>
        internal void Rewind()
        {
            if (_startupDone)
            {
                Goto(0f);
            }
            _elapsedDelay = 0f;
            isComplete = false;
            isPaused = true;
        }

        internal void Kill()
        {
            if (!active)
            {
                return;
            }
            active = false;
            TweenManager.Remove(this);
        }

        /// <summary>Runs a callback the way DOTween's safe mode does: an exception in it is logged and
        /// does not stop the other tweens.</summary>
        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e);
            }
        }
    }
}
