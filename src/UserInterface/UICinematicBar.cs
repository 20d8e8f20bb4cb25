/*
 * Show and Hide share one DOTween tween that reads the current bar height and writes each step to
 * both bars, and OnRelease kills it if it is still running.
 */
using BeldeRen;
using DG.Tweening;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// The black bars at the top and bottom of the screen during a cinematic. Show slides them in
    /// to BarHeight over Duration; Hide slides them out again. A new call replaces the running
    /// slide.
    /// </summary>
    public class UICinematicBar : XBehaviour
    {
        public RectTransform TopBar;
        public RectTransform BottomBar;
        public float BarHeight = 120f;
        public float Duration = 0.5f;

        private Tween _tween;

        public override void AutoGetComponents()
        {
            TopBar = this.FindComponent<RectTransform>("Top Bar");
            BottomBar = this.FindComponent<RectTransform>("Bottom Bar");
        }

        public void Show()
        {
            SlideTo(BarHeight);
        }

        public void Hide()
        {
            SlideTo(0f);
        }

        private void SlideTo(float height)
        {
            // Killing the running slide first keeps two tweens from writing the height at once;
            // the new slide starts from wherever the old one stopped.
            if (_tween != null)
            {
                _tween.Kill();
                _tween = null;
            }

            // Clearing the field on completion means a later call or OnRelease finds no running
            // tween.
            _tween = DOTween.To(GetHeight, SetHeight, height, Duration)
                .OnComplete(() => _tween = null);
        }

        private float GetHeight()
        {
            // The start height comes from the top bar, or the bottom bar if the top is missing, or
            // 0 if both are missing.
            if (TopBar != null)
            {
                return TopBar.sizeDelta.y;
            }

            if (BottomBar != null)
            {
                return BottomBar.sizeDelta.y;
            }

            return 0f;
        }

        private void SetHeight(float height)
        {
            if (TopBar != null)
            {
                TopBar.sizeDelta = new Vector2(TopBar.sizeDelta.x, height);
            }

            if (BottomBar != null)
            {
                BottomBar.sizeDelta = new Vector2(BottomBar.sizeDelta.x, height);
            }
        }

        protected override void OnRelease()
        {
            base.OnRelease();
            // Without this kill, a slide still running after release would keep resizing the bars.
            if (_tween != null)
            {
                _tween.Kill();
                _tween = null;
            }
        }
    }
}
