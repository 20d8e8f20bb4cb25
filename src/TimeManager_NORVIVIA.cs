/*
 * Provides a static broadcast that passes a freeze-frame duration to its subscribers, and a
 * singleton that runs one slow-motion coroutine at a time.
 */
using System.Collections;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 프레임 시간을 관리, 우선 시간을 멈추는 기능만 구현하였습니다.
    /// </summary>
    public struct TSFreezeFrameEvent
    {
        public delegate void Delegate(float duration);
        /// <summary>
        /// Static, so all subscribers share one invocation list. Triggering with no subscribers
        /// does nothing.
        /// </summary>
        static event Delegate OnEvent;
        public static void Register(Delegate callback)
        {
            OnEvent += callback;
        }

        public static void Unregister(Delegate callback)
        {
            OnEvent -= callback;
        }

        public static void Trigger(float duration)
        {
            OnEvent?.Invoke(duration);
        }
    }

    public class TSTimeManager : SingletonMonoBehaviour<TSTimeManager>
    {
        public float Factor;
        public float Duration = 0.1f;

        private Coroutine _coroutine;

        public void SlowMotion(float duration, float factor)
        {
            // A call made while slow motion is running is ignored, not queued or extended.
            if (_coroutine == null)
            {
                _coroutine = StartXCoroutine(ActivateSlowMotion(duration, factor));
            }
        }

        private IEnumerator ActivateSlowMotion(float duration, float factor)
        {
            Time.timeScale = factor;

            // A real-time wait is used so the delay is not itself scaled. A factor of 0 would
            // otherwise never end.
            yield return new WaitForSecondsRealtime(duration);

            // Time scale is reset to 1, not to whatever value it had before.
            Time.timeScale = 1.0f;

            _coroutine = null;
        }
    }
}
