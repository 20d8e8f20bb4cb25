// Stand-in for DG.Tweening.DOTweenModuleUI (DOTween plugin, UI module): alpha tweens (DOFade) on a
// CanvasGroup and on UI graphics (Image, TextMeshProUGUI ...), with the component as target.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }
    }
}
