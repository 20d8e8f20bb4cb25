/*
 * Fills a line image from a skill point total relative to a start threshold. Refresh clears the
 * fill when the points are zero or below StartAwardedPoint, and otherwise restarts a coroutine
 * that animates toward the target. SetupFillamount sets the same target at once without animation.
 * Each point above the threshold is worth half of a full line.
 */
using Lean.Pool;
using Sirenix.OdinInspector;
using System.Collections;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UISkillFillLine : XBehaviour
    {
        [Title("스킬 포인트 UI 설정")]
        public float StartAwardedPoint;

        public float Speed = 1f;

        public XImage FillImage;

        private Coroutine _fillCoroutine;

        public override void AutoGetComponents()
        {
            FillImage = GetComponent<XImage>();
        }

        public void Refresh(int awardedPoint)
        {
            if (FillImage == null)
            {
                return;
            }

            if (awardedPoint == 0)
            {
                if (_fillCoroutine != null)
                {
                    // A running animation is stopped first so it cannot overwrite the reset fill
                    // on a later frame.
                    StopXCoroutine(ref _fillCoroutine);
                }
                FillImage.SetFillAmount(0.0f);
                return;
            }

            if (awardedPoint >= StartAwardedPoint)
            {
                if (_fillCoroutine != null)
                {
                    StopXCoroutine(ref _fillCoroutine);
                }
                _fillCoroutine = StartXCoroutine(ProcessIncreaseFill(awardedPoint));
            }
            else
            {
                if (_fillCoroutine != null)
                {
                    StopXCoroutine(ref _fillCoroutine);
                }
                FillImage.SetFillAmount(0.0f);
            }
        }

        private IEnumerator ProcessIncreaseFill(int awardedPoint)
        {
            // With StartAwardedPoint 2 and 3 points, remain is 1 and the target is 0.5; with 4
            // points the target is 1.0.
            var remain = awardedPoint - StartAwardedPoint;

            if (remain != 0)
            {
                var target = (float)remain * 0.5f;

                if (FillImage.Image.fillAmount <= target)
                {
                    // The fill grows by deltaTime times Speed each frame and stops once it passes
                    // the target, so it can end slightly above it.
                    while (FillImage.Image.fillAmount <= target)
                    {
                        FillImage.Image.fillAmount += Time.deltaTime * Speed;
                        yield return null;
                    }
                }
                else
                {
                    // A fill already above the target snaps down to it instead of animating back.
                    FillImage.SetFillAmount(target);
                }
            }
            else
            {
                FillImage.SetFillAmount(0.0f);
            }
        }

        public void SetupFillamount(int awardedPoint)
        {
            var remain = awardedPoint - StartAwardedPoint;

            // A total at or below the threshold leaves the line empty.
            if (remain > 0)
            {
                var line = (float)remain * 0.5f;
                FillImage.SetFillAmount(line);
            }
            else
            {
                FillImage.SetFillAmount(0.0f);
            }
        }
    }
}
