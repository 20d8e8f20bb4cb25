/*
 * Provides extension methods for uGUI Image components: positioning through the RectTransform,
 * sprite, color, alpha and fill changes, per-image material setup for a hit effect, and DOTween
 * alpha fades. Most calls return quietly, or return a default, when the image is null. The
 * hit-effect setters write to whatever material the image holds. When that effect must touch only
 * this image, CreateCloneMaterial has to run before them so the image has its own copy.
 */
using DG.Tweening;
using System;
using ObmeRix;
using ObmeRix.Resource;
using UnityEngine;
using UnityEngine.UI;

namespace BeldeRen
{
    /// <summary>
    /// Image 컴포넌트에 대한 확장 메서드 클래스
    /// </summary>
    public static class TSImageEx
    {
        /// <summary>
        /// Returns Vector3.zero for a null image, so callers cannot tell that apart from an image
        /// placed exactly at its anchor.
        /// </summary>
        public static Vector3 GetAnchoredPosition3D(this Image image)
        {
            if (image != null)
            {
                return image.GetComponent<RectTransform>().anchoredPosition3D;
            }
            return Vector3.zero;
        }

        public static void SetAnchoredPosition3D(this Image image, Vector3 anchoredPosition3D)
        {
            if (image != null)
            {
                image.GetComponent<RectTransform>().anchoredPosition3D = anchoredPosition3D;
            }
        }

        /// <summary>
        /// Resources에서 스프라이트를 불러와 컴포넌트에 할당한다.
        /// </summary>
        public static void SetSprite(this Image image, string spriteName, bool useNativeSize = false)
        {
            // When the load returns null, the image keeps its current sprite and size.
            Sprite sprite = ResourcesManager.LoadSprite(spriteName);
            if (sprite != null)
            {
                image.sprite = sprite;
                // Native size is applied after the sprite is assigned because it sizes the image
                // to the current sprite.
                if (useNativeSize)
                {
                    image.SetNativeSize();
                }
            }
        }
        public static void SetSprite(this Image image, Sprite sprite, bool useNativeSize = false, bool? preserveAspect = null)
        {
            // A null sprite changes nothing, including preserveAspect and size.
            if (sprite != null)
            {
                image.sprite = sprite;
                // Set only when given, so other callers keep the image's own setting.
                if (preserveAspect.HasValue)
                {
                    image.preserveAspect = preserveAspect.Value;
                }
                if (useNativeSize)
                {
                    image.SetNativeSize();
                }
            }
        }
        public static void SetColor(this Image image, Color color)
        {
            if (image != null)
            {
                image.color = color;
            }
        }

        public static void SetAlpha(this Image image, float alpha)
        {
            if (image != null)
            {
                // Only alpha is replaced: a color of (1, 0.5, 0, 1) with alpha 0.3 becomes (1,
                // 0.5, 0, 0.3).
                Color color = image.color;
                image.color = new Color(color.r, color.g, color.b, alpha);
            }
        }

        public static void SetFillAmount(this Image image, float fillAmount)
        {
            if (image != null)
            {
                // The value is clamped to 0..1, so 1.5 fills fully and -0.2 empties.
                image.fillAmount = Mathf.Clamp01(fillAmount);
            }
        }

        /// <summary>
        /// Gives the image its own instance of its material, but only when the shader name contains
        /// "AllIn1SpriteShader"; other materials stay shared. Any exception is logged by its
        /// message and swallowed.
        /// </summary>
        public static void CreateCloneMaterial(this Image image)
        {
            if (image != null)
            {
                try
                {
                    string shaderName = image.material.shader.name;
                    if (shaderName.Contains("AllIn1SpriteShader"))
                    {
                        var material = UnityEngine.Object.Instantiate(image.material);
                        // Adds "(Clone)" to the source material's name, so the copy's name shows
                        // where it came from.
                        material.name = image.material.name + "(Clone)";
                        image.material = material;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
        }

        /// <summary>
        /// Switches the HITEFFECT_ON shader keyword on the image's current material.
        /// </summary>
        public static void SetHitEffect(this Image image, bool enabled)
        {
            if (image != null)
            {
                if (enabled)
                {
                    image.material.EnableKeyword("HITEFFECT_ON");
                }
                else
                {
                    image.material.DisableKeyword("HITEFFECT_ON");
                }
            }
        }
        public static void SetHitEffectBlend(this Image image, float blend)
        {
            if (image != null)
            {
                image.material.SetFloat("_HitEffectBlend", blend);
            }
        }
        /// <summary>
        /// Sets color and blend together, so a single call both tints the effect and sets its
        /// strength.
        /// </summary>
        public static void SetHitEffectColor(this Image image, Color color, float blend)
        {
            if (image != null)
            {
                image.material.SetColor("_HitEffectColor", color);
                image.material.SetFloat("_HitEffectBlend", blend);
            }
        }

        /// <summary>
        /// Tweens the alpha to endAlpha over duration seconds after delay seconds.
        /// </summary>
        public static Tweener FadeIn(this Image image, float endAlpha, float duration, float delay)
        {
            // Returns null for a null image, so callers must check before chaining further tween
            // settings.
            if (image == null)
            {
                return null;
            }
            return image.DOFade(endAlpha, duration).SetDelay(delay);
        }

        /// <summary>
        /// Works the same way as FadeIn; whether the image actually fades out depends only on
        /// endAlpha being below its current alpha.
        /// </summary>
        public static Tweener FadeOut(this Image image, float endAlpha, float duration, float delay)
        {
            if (image == null)
            {
                return null;
            }
            return image.DOFade(endAlpha, duration).SetDelay(delay);
        }
    }
}
