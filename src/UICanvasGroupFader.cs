using BeldeRen;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// Fades a CanvasGroup in and out with the inspector timings. A fade starts from the group's
    /// current alpha and waits its delay first. Only one fade runs at a time: a new fade replaces
    /// the running one. The callback set with SetCompeletedCallback runs at the end of every fade
    /// until KillFade clears it.
    /// </summary>
    public class UICanvasGroupFader : XBehaviour
    {
        public CanvasGroup CanvasGroup;

        public float FadeInDuration = 0.5f;
        public float FadeInDelayTime;
        public float FadeOutDuration = 0.5f;
        public float FadeOutDelayTime;

        private Tween _tween;
        private UnityAction _onCompleted;

        public override void AutoGetComponents()
        {
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        private CanvasGroup Group
        {
            get
            {
                if (CanvasGroup == null)
                {
                    CanvasGroup = GetComponent<CanvasGroup>();
                }
                return CanvasGroup;
            }
        }

        #region Alpha

        public void SetAlpha(float alpha)
        {
            if (Group != null)
            {
                Group.alpha = alpha;
            }
        }

        /// <summary>
        /// Stops any fade and shows the group at once.
        /// </summary>
        public void Show()
        {
            StopTween();
            SetAlpha(1f);
        }

        /// <summary>
        /// Stops any fade and hides the group at once.
        /// </summary>
        public void Hide()
        {
            StopTween();
            SetAlpha(0f);
        }

        #endregion

        #region Fade

        public void FadeIn()
        {
            StartFade(1f, FadeInDuration, FadeInDelayTime, null);
        }

        public void FadeOut()
        {
            StartFade(0f, FadeOutDuration, FadeOutDelayTime, null);
        }

        /// <summary>
        /// onComplete runs once, when this fade ends, before the completed callback.
        /// </summary>
        public void FadeOut(UnityAction onComplete)
        {
            StartFade(0f, FadeOutDuration, FadeOutDelayTime, onComplete);
        }

        /// <summary>
        /// Fades in, then out; the completed callback runs after the fade out only.
        /// </summary>
        public void FadeInOut()
        {
            StopTween();
            if (Group == null)
            {
                return;
            }

            _tween = Group.DOFade(1f, FadeInDuration)
                .SetDelay(FadeInDelayTime)
                .OnComplete(FadeOutAfterFadeIn);
        }

        private void FadeOutAfterFadeIn()
        {
            _tween = null;
            FadeOut();
        }

        /// <summary>
        /// Stops the running fade where it is and drops the completed callback, so a fade that was
        /// started before cannot call back into an object that is used again.
        /// </summary>
        public void KillFade()
        {
            StopTween();
            _onCompleted = null;
        }

        public void SetCompeletedCallback(UnityAction onCompleted)
        {
            _onCompleted = onCompleted;
        }

        private void StartFade(float targetAlpha, float duration, float delay, UnityAction onComplete)
        {
            StopTween();
            if (Group == null)
            {
                return;
            }

            _tween = Group.DOFade(targetAlpha, duration)
                .SetDelay(delay)
                .OnComplete(() =>
                {
                    _tween = null;
                    onComplete?.Invoke();
                    _onCompleted?.Invoke();
                });
        }

        private void StopTween()
        {
            if (_tween != null)
            {
                _tween.Kill();
                _tween = null;
            }
        }

        protected override void OnRelease()
        {
            base.OnRelease();
            StopTween();
        }

        #endregion
    }
}
