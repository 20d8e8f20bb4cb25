/*
 * Shows a numeric countdown on a follow text and then removes it. StartCountdown sets the starting
 * count and runs ProcessCountdown. ProcessCountdown first clears the text and waits waitTime
 * seconds, if waitTime is positive. It then shows each number for one second with a punch-scale
 * tween, and despawns at the end. For example, maxCount 3 and waitTime 0.5 give 0.5 s of blank
 * text, then "3", "2" and "1", then a despawn after 3.5 s.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UICountdownText : UIFollowText
    {
        private int _count;
        private Coroutine _coroutine;

        protected override void OnDisabled()
        {
            base.OnDisabled();
            StopCountdown();
        }

        public void StartCountdown(int maxCount, float waitTime)
        {
            // Calls made while a countdown is running are ignored, so the count cannot be
            // restarted halfway through.
            if (_coroutine == null)
            {
                _count = maxCount;
                _coroutine = StartXCoroutine(ProcessCountdown(waitTime));
            }
        }

        private IEnumerator ProcessCountdown(float waitTime)
        {
            if (waitTime > 0f)
            {
                SetText(string.Empty);
                yield return new WaitForSeconds(waitTime);
            }

            // A maxCount of zero or less shows no number and goes straight to the despawn once the
            // delay has passed.
            while (_count > 0)
            {
                SetText(_count.ToString());
                Text.transform.DOPunchScale(Vector3.one * 0.5f, 0.2f);

                yield return new WaitForSeconds(1f);

                _count--;
            }

            _count = 0;

            // The stored coroutine handle is released here through StopCountdown, the same path
            // OnDisabled uses, before the object despawns.
            StopCountdown();
            Despawn();
        }

        private void StopCountdown()
        {
            StopXCoroutine(ref _coroutine);
        }
    }
}
