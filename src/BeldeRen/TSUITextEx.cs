/*
 * Extension methods that show, tint, fade or clear a TextMeshProUGUI; FadeIn and FadeOut return
 * the same DOTween alpha tween, and every method but SetActive checks the text for null itself.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// TextMeshPro helpers. A null text is ignored.
    /// </summary>
    public static class TSUITextEx
    {
        public static void SetActive(this TextMeshProUGUI text, bool isActive)
        {
            TSComponentEx.SetActive(text, isActive);
        }

        public static void SetTextColor(this TextMeshProUGUI text, Color color)
        {
            if (text != null)
            {
                text.color = color;
            }
        }

        public static void SetAlpha(this TextMeshProUGUI text, float alpha)
        {
            if (text != null)
            {
                Color color = text.color;
                // Color is a value type read through a property, so the colour is rebuilt with the
                // old RGB and the new alpha.
                text.color = new Color(color.r, color.g, color.b, alpha);
            }
        }

        public static void ResetText(this TextMeshProUGUI text)
        {
            if (text != null)
            {
                text.text = string.Empty;
            }
        }

        /// <summary>
        /// Tweens the alpha to endAlpha over duration seconds after delay seconds.
        /// </summary>
        public static Tweener FadeIn(this TextMeshProUGUI text, float endAlpha, float duration, float delay)
        {
            if (text == null)
            {
                // Callers that chain on the returned tween must check for null first.
                return null;
            }
            return text.DOFade(endAlpha, duration).SetDelay(delay);
        }

        public static Tweener FadeOut(this TextMeshProUGUI text, float endAlpha, float duration, float delay)
        {
            // The direction comes only from endAlpha; for example, 0 fades the text away.
            return FadeIn(text, endAlpha, duration, delay);
        }
    }
}
