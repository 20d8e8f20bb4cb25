using System.Collections;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// A full-screen image that covers the screen with one colour for screen transitions. The
    /// image is shown only while an effect runs. A new effect replaces the running one.
    /// </summary>
    public class UIColorEffect : XBehaviour
    {
        public Image EffectImage;

        private Coroutine _effectCoroutine;

        public override void AutoGetComponents()
        {
            EffectImage = GetComponentInChildren<Image>();
        }

        /// <summary>
        /// Flashes white: the screen turns white at once, stays for colorDuration seconds, then
        /// the white fades out over fadeDuration.
        /// </summary>
        public void WhiteOut(float fadeDuration, float colorDuration)
        {
            FadeOut(Color.white, fadeDuration, colorDuration);
        }

        /// <summary>
        /// The screen turns color at once, stays for colorDuration seconds, then the colour fades
        /// out over fadeDuration.
        /// </summary>
        public void FadeOut(Color color, float fadeDuration, float colorDuration)
        {
            StartEffect(ProcessFadeOut(color, fadeDuration, colorDuration));
        }

        /// <summary>
        /// After fadeInDelayTime the colour fades in over fadeDuration, so the screen is covered
        /// at fadeInDelayTime + fadeDuration; it stays for fadeOutDelayTime and fades out over
        /// fadeDuration again.
        /// </summary>
        public void FadeInOut(Color color, float fadeDuration, float fadeInDelayTime, float fadeOutDelayTime)
        {
            StartEffect(ProcessFadeInOut(color, fadeDuration, fadeInDelayTime, fadeOutDelayTime));
        }

        private void StartEffect(IEnumerator routine)
        {
            StopXCoroutine(ref _effectCoroutine);
            _effectCoroutine = StartXCoroutine(routine);
        }

        private IEnumerator ProcessFadeOut(Color color, float fadeDuration, float colorDuration)
        {
            SetColor(color, 1f);

            if (colorDuration > 0f)
            {
                yield return new WaitForSeconds(colorDuration);
            }

            yield return Fade(color, 1f, 0f, fadeDuration);
            Finish();
        }

        private IEnumerator ProcessFadeInOut(Color color, float fadeDuration, float fadeInDelayTime, float fadeOutDelayTime)
        {
            SetColor(color, 0f);

            if (fadeInDelayTime > 0f)
            {
                yield return new WaitForSeconds(fadeInDelayTime);
            }

            yield return Fade(color, 0f, 1f, fadeDuration);

            if (fadeOutDelayTime > 0f)
            {
                yield return new WaitForSeconds(fadeOutDelayTime);
            }

            yield return Fade(color, 1f, 0f, fadeDuration);
            Finish();
        }

        private IEnumerator Fade(Color color, float startAlpha, float targetAlpha, float duration)
        {
            float elapsedTime = 0f;
            while (elapsedTime < duration)
            {
                elapsedTime += Time.deltaTime;
                SetColor(color, Mathf.Lerp(startAlpha, targetAlpha, Mathf.Clamp01(elapsedTime / duration)));
                yield return null;
            }

            SetColor(color, targetAlpha);
        }

        private void SetColor(Color color, float alpha)
        {
            if (EffectImage != null)
            {
                color.a = alpha;
                EffectImage.color = color;
                EffectImage.enabled = true;
            }
        }

        private void Finish()
        {
            if (EffectImage != null)
            {
                EffectImage.enabled = false;
            }
            _effectCoroutine = null;
        }
    }
}
