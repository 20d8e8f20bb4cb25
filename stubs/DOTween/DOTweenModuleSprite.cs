// Stand-in for DG.Tweening.DOTweenModuleSprite (DOTween plugin, sprite module): alpha tweens (DOFade) on a
// SpriteRenderer, with the renderer as target.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }
    }
}
