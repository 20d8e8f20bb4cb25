/*
 * Fades a CanvasGroup's alpha between 0 and 1 over a given time, after an optional delay. Each
 * public fade first stops the coroutine held in _fadeCoroutine, so only one fade runs at a time. A
 * new fade starts from its fixed start value, not from the current alpha.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class XCanvasGroup : XBehaviour
    {
        public CanvasGroup CanvasGroup;

        /// <summary>
        /// Handle of the running fade, kept so the next fade call can stop it first.
        /// </summary>
        private Coroutine _fadeCoroutine;

        public override void AutoGetComponents()
        {
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        public void SetAlpha(float value)
        {
            CanvasGroup.alpha = value;
        }

        public void FadeIn(float duration, float startDelay = 0.0f)
        {
            if (_fadeCoroutine != null)
            {
                StopXCoroutine(ref _fadeCoroutine);
            }

            // The caller's startDelay is passed as the coroutine's delay argument, and its own
            // startDelay stays 0, so only one wait happens.
            _fadeCoroutine = StartXCoroutine(FadeCanvasGroup(CanvasGroup, 0.0f, 1.0f, duration, startDelay, 0.0f));
        }

        public void FadeInDelay(float duration, float delay)
        {
            if (_fadeCoroutine != null)
            {
                StopXCoroutine(ref _fadeCoroutine);
            }

            // Behaves like FadeIn, except the delay has no default.
            _fadeCoroutine = StartXCoroutine(FadeCanvasGroup(CanvasGroup, 0.0f, 1.0f, duration, delay, 0.0f));
        }

        public void FadeOut(float duration, float startDelay)
        {
            if (_fadeCoroutine != null)
            {
                StopXCoroutine(ref _fadeCoroutine);
            }

            _fadeCoroutine = StartXCoroutine(FadeCanvasGroup(CanvasGroup, 1.0f, 0.0f, duration, startDelay, 0.0f));
        }

        #region Co. Fade

        private System.Collections.IEnumerator FadeCanvasGroup(CanvasGroup canvasGroup, float startAlpha, float targetAlpha, float duration, float delay = 0f, float startDelay = 0f)
        {
            // Snaps alpha to the nearer end before any wait, so the group shows its starting state
            // during the delay; a start of 0.7 would show 1.0.
            if (startAlpha > 0.5f)
            {
                canvasGroup.alpha = 1.0f;
            }
            else
            {
                canvasGroup.alpha = 0.0f;
            }

            if (startDelay > 0.0f)
            {
                yield return new WaitForSeconds(startDelay);
            }

            if (delay > 0.0f)
            {
                yield return new WaitForSeconds(delay);
            }

            float elapsedTime = 0.0f;
            float alpha = startAlpha;

            // A duration of zero or less skips the loop, leaving only the final assignment, so the
            // change is instant.
            while (elapsedTime < duration)
            {
                elapsedTime += Time.deltaTime;
                // Clamping stops the last frame from overshooting: with duration 0.5 and frames of
                // 0.2 s, t runs 0.4, 0.8, then 1.0 instead of 1.2.
                float t = Mathf.Clamp01(elapsedTime / duration);
                alpha = Mathf.Lerp(startAlpha, targetAlpha, t);
                canvasGroup.alpha = alpha;
                yield return null;
            }

            // Sets the exact target after the loop, so the end value does not depend on frame
            // timing.
            canvasGroup.alpha = targetAlpha;
        }

        #endregion // Co. Fade
    }
}
