using System.Collections;
using DG.Tweening;
using ObmeRix.Resource;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// SpriteRenderer helpers. The hit effect and the outline are switches of the sprite shader
    /// (keywords HITEFFECT_ON and OUTBASE_ON with their _HitEffect*/_Outline* properties), the
    /// same shader TSImageEx drives for images. They write to renderer.material, so call
    /// CreateCloneMaterial first to keep the change on this renderer. A null renderer is ignored.
    /// </summary>
    public static class TSSpriteRendererEx
    {
        private const string SHADER_NAME = "AllIn1SpriteShader";
        private const string HIT_EFFECT_KEYWORD = "HITEFFECT_ON";
        private const string OUTLINE_KEYWORD = "OUTBASE_ON";

        #region Sprite

        /// <summary>
        /// Loads the sprite by name from the resources and assigns it. Returns false and keeps the
        /// current sprite when it cannot be loaded.
        /// </summary>
        public static bool TrySetSprite(this SpriteRenderer renderer, string spriteName)
        {
            if (renderer == null || string.IsNullOrEmpty(spriteName))
            {
                return false;
            }

            return TrySetSprite(renderer, ResourcesManager.LoadSprite(spriteName));
        }

        public static bool TrySetSprite(this SpriteRenderer renderer, Sprite sprite)
        {
            if (renderer == null || sprite == null)
            {
                return false;
            }

            renderer.sprite = sprite;
            return true;
        }

        public static void SetFlipX(this SpriteRenderer renderer, bool flipX)
        {
            if (renderer != null)
            {
                renderer.flipX = flipX;
            }
        }

        public static void SetFlipY(this SpriteRenderer renderer, bool flipY)
        {
            if (renderer != null)
            {
                renderer.flipY = flipY;
            }
        }

        #endregion

        #region Sorting

        public static void SetSortingLayer(this SpriteRenderer renderer, SortingLayerNames sortingLayerName)
        {
            SetSortingLayer(renderer, sortingLayerName.ToString());
        }

        public static void SetSortingLayer(this SpriteRenderer renderer, string sortingLayerName)
        {
            if (renderer != null)
            {
                renderer.sortingLayerName = sortingLayerName;
            }
        }

        public static void SetSortingOrder(this SpriteRenderer renderer, int sortingOrder)
        {
            if (renderer != null)
            {
                renderer.sortingOrder = sortingOrder;
            }
        }

        #endregion

        #region Color

        /// <summary>
        /// Keeps the current RGB and replaces only alpha.
        /// </summary>
        public static void SetAlpha(this SpriteRenderer renderer, float alpha)
        {
            if (renderer != null)
            {
                Color color = renderer.color;
                renderer.color = new Color(color.r, color.g, color.b, alpha);
            }
        }

        /// <summary>
        /// Tweens the alpha to endAlpha over duration seconds after delay seconds.
        /// </summary>
        public static Tweener FadeOut(this SpriteRenderer renderer, float endAlpha, float duration, float delay)
        {
            if (renderer == null)
            {
                return null;
            }
            return renderer.DOFade(endAlpha, duration).SetDelay(delay);
        }

        #endregion

        #region Material

        /// <summary>
        /// Gives the renderer its own copy of a sprite-shader material, so the effects below change
        /// this renderer alone. Other materials are left shared.
        /// </summary>
        public static void CreateCloneMaterial(this SpriteRenderer renderer)
        {
            if (renderer == null)
            {
                return;
            }

            Material material = renderer.material;
            if (material != null && material.shader != null && material.shader.name.Contains(SHADER_NAME))
            {
                Material clone = UnityEngine.Object.Instantiate(material);
                clone.name = material.name + "(Clone)";
                renderer.material = clone;
            }
        }

        public static void SetHitEffect(this SpriteRenderer renderer, bool enabled)
        {
            SetKeyword(renderer, HIT_EFFECT_KEYWORD, enabled);
        }

        public static void SetHitEffectColor(this SpriteRenderer renderer, Color color, float blend)
        {
            if (renderer != null && renderer.material != null)
            {
                renderer.material.SetColor("_HitEffectColor", color);
                renderer.material.SetFloat("_HitEffectBlend", blend);
            }
        }

        /// <summary>
        /// Turns the hit effect on and off every interval seconds for duration seconds, leaves it
        /// off, then calls onComplete. Run it as a coroutine.
        /// </summary>
        public static IEnumerator FlickerHitEffect(this SpriteRenderer renderer, float interval, float duration, UnityAction onComplete)
        {
            float elapsed = 0f;
            bool enabled = true;
            while (elapsed < duration && renderer != null)
            {
                SetHitEffect(renderer, enabled);
                enabled = !enabled;

                float wait = Mathf.Max(interval, 0.01f);
                yield return new WaitForSeconds(wait);
                elapsed += wait;
            }

            SetHitEffect(renderer, false);
            onComplete?.Invoke();
        }

        public static void SetOutline(this SpriteRenderer renderer, bool enabled)
        {
            SetKeyword(renderer, OUTLINE_KEYWORD, enabled);
        }

        public static void SetOutlineColor(this SpriteRenderer renderer, Color color)
        {
            if (renderer != null && renderer.material != null)
            {
                renderer.material.SetColor("_OutlineColor", color);
            }
        }

        public static void SetOutlineColor(this SpriteRenderer[] renderers, Color color)
        {
            if (renderers == null)
            {
                return;
            }

            for (int i = 0; i < renderers.Length; i++)
            {
                SetOutlineColor(renderers[i], color);
            }
        }

        public static void SetOutlineAlpha(this SpriteRenderer renderer, float alpha)
        {
            if (renderer != null && renderer.material != null)
            {
                renderer.material.SetFloat("_OutlineAlpha", alpha);
            }
        }

        private static void SetKeyword(SpriteRenderer renderer, string keyword, bool enabled)
        {
            if (renderer == null || renderer.material == null)
            {
                return;
            }

            if (enabled)
            {
                renderer.material.EnableKeyword(keyword);
            }
            else
            {
                renderer.material.DisableKeyword(keyword);
            }
        }

        #endregion
    }
}
