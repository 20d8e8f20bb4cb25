/*
 * Holds the character's sprite renderers, found among the children including inactive ones, either
 * by AutoGetComponents or in Initialization when none were assigned. Show and Hide set every
 * renderer's enabled flag, and ShowOutline turns the outline on for each; null entries are skipped
 * and a null array makes these calls do nothing.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 캐릭터 모델의 스프라이트 렌더러들을 한꺼번에 보이거나 숨기고, 외곽선을 켭니다.
    /// </summary>
    public class CharacterRenderer : XBehaviour
    {
        public SpriteRenderer[] Renderers;

        public override void AutoGetComponents()
        {
            Renderers = GetComponentsInChildren<SpriteRenderer>(true);
        }

        /// <summary> 렌더러가 지정되지 않았으면 자식에서 찾습니다. 소유 캐릭터의 Initialization에서 불립니다. </summary>
        public virtual void Initialization()
        {
            // Searches only when the array is unset or empty, so a list assigned in advance is
            // kept.
            if (Renderers == null || Renderers.Length == 0)
            {
                Renderers = GetComponentsInChildren<SpriteRenderer>(true);
            }
        }

        public virtual void Show()
        {
            SetRenderersEnabled(true);
        }

        public virtual void Hide()
        {
            SetRenderersEnabled(false);
        }

        public virtual void ShowOutline()
        {
            SetOutline(true);
        }

        private void SetRenderersEnabled(bool enabled)
        {
            if (Renderers == null)
            {
                return;
            }

            for (int i = 0; i < Renderers.Length; i++)
            {
                if (Renderers[i] != null)
                {
                    Renderers[i].enabled = enabled;
                }
            }
        }

        private void SetOutline(bool enabled)
        {
            if (Renderers == null)
            {
                return;
            }

            for (int i = 0; i < Renderers.Length; i++)
            {
                if (Renderers[i] != null)
                {
                    Renderers[i].SetOutline(enabled);
                }
            }
        }
    }
}
