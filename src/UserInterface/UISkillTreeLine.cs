/*
 * Draws one pooled line between two skill tree slots and animates its fill when the skill is
 * learned. Setup rotates and stretches the line to span from one slot to the other, and can mirror
 * the fill image. SetSlot records which skill the line belongs to, and the controller uses that as
 * its key. Each time the object is enabled, its fill is hidden and cleared, so a line reused from
 * the pool starts empty.
 */
using Lean.Pool;
using Sirenix.OdinInspector;
using System.Collections;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UISkillTreeLine : XBehaviour, IPoolable
    {
        /// <summary>
        /// The slot of the skill this line leads to.
        /// </summary>
        public UISkillTreeSlot MySlot { get; private set; }

        [Title("기술 트리 선 설정")]
        public UISkillTreeSlot FromSlot;

        public UISkillTreeSlot ToSlot;
        public Image LineFillImage;
        private Coroutine _fillCoroutine;

        public override void AutoGetComponents()
        {
            LineFillImage = TSComponentEx.FindComponent<Image>(this, "Line Fill Image");
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
        }

        public void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // Unity stops a behaviour's coroutines when its object is disabled, so the stored
            // handle is cleared to avoid blocking the next fill.
            _fillCoroutine = null;
            DeactivateLine();
        }

        private void DeactivateLine()
        {
            LineFillImage.gameObject.SetActive(false);
            LineFillImage.fillAmount = 0.0f;
        }

        public void SetSlot(UISkillTreeSlot slot)
        {
            MySlot = slot;
        }

        public void Setup(UISkillTreeSlot fromSlot, UISkillTreeSlot toSlot, bool isFlipX)
        {
            FromSlot = fromSlot;
            ToSlot = toSlot;

            // 두 지점의 간격 구하기
            Vector3 offset = fromSlot.anchoredPosition3D - toSlot.anchoredPosition3D;
            // The width becomes the slot distance, e.g. slots 300 apart on x and 400 on y give a
            // 500-unit line.
            float distance = offset.magnitude;

            // 두 지점의 각도 구하기
            rectTransform.rotation = ((Vector2)offset).ToQuaternion();

            // 두 지점의 간격 만큼 선 늘이기
            rectTransform.sizeDelta = rectTransform.sizeDelta.ApplyX(distance);

            // 두 지점의 방향 맞추기
            if (isFlipX)
            {
                LineFillImage.transform.localScale = Vector3.one.FlipX();
            }
            else
            {
                LineFillImage.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// 배워진 스킬 선을 채웁니다.
        /// </summary>
        public void SetLineFillAmount(bool isActive)
        {
            if (isActive)
            {
                // A running fill or a full line is left alone, so a repeated call does not restart
                // the animation.
                if (_fillCoroutine == null && LineFillImage.fillAmount < 1.0f)
                {
                    _fillCoroutine = StartXCoroutine(ProcessLineFill());
                }
            }
            else
            {
                // Unlearning hides the line right away, even while a fill is still running.
                DeactivateLine();
            }
        }

        private IEnumerator ProcessLineFill()
        {
            // At 0.05 per frame, a full line takes about 20 frames whatever the frame rate.
            float fillAmountPerFrame = 0.05f;

            LineFillImage.fillAmount = 0.0f;
            LineFillImage.gameObject.SetActive(true);

            while (1.0f > LineFillImage.fillAmount)
            {
                LineFillImage.fillAmount += fillAmountPerFrame;

                yield return new WaitForEndOfFrame();
            }
            // Set exactly to 1 so any overshoot in the last step is cleared and a later call sees
            // the line as full.
            LineFillImage.fillAmount = 1.0f;
            _fillCoroutine = null;
        }
    }
}
