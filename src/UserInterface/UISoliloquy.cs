/*
 * Shows a pooled line of localized text, gives it a short scale punch once the text is set, and
 * fades it out with Despawn as the callback; returning it to the pool stops both the fade and the
 * punch.
 */
using DG.Tweening;

using Lean.Pool;

using UnityEngine;
using UnityEngine.Events;

using ObmeRix.Resource;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UISoliloquy : XBehaviour, IPoolable
    {
        public UICanvasGroupFader CanvasGroupFader;
        public UILocalizedText NoticeText;

        private Tweener _scaleTweener;

        private float _punchScaleValue = 0.05f;

        public override void AutoGetComponents()
        {
            CanvasGroupFader = GetComponent<UICanvasGroupFader>();
            NoticeText = GetComponentInChildren<UILocalizedText>();
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
            if (CanvasGroupFader != null)
            {
                CanvasGroupFader.KillFade();
            }

            StopPunchSacle();
        }

        public void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        public void Setup(string content)
        {
            SetText(content);
            if (CanvasGroupFader != null)
            {
                CanvasGroupFader.FadeOut(Despawn);
            }
        }

        private void SetText(string content)
        {
            if (NoticeText != null)
            {
                NoticeText.SetText(content);

                CoroutineNextFrame(StartPunchSacle);
            }
        }

        private void StartPunchSacle()
        {
            // Only one punch runs at a time; a Setup during a running punch does not restart it.
            if (_scaleTweener == null)
            {
                transform.localScale = Vector3.one;
                Vector3 targetPunch = Vector3.one * _punchScaleValue;
                float punchTime = 0.2f;
                // The scale swings around 1 by up to 0.05 on each axis, about 1.05 at most, over
                // 0.2 seconds with 10 vibrations and elasticity 1.
                _scaleTweener = transform.DOPunchScale(targetPunch, punchTime, 10, 1f);
                _scaleTweener.SetEase(Ease.OutQuad);
                _scaleTweener.OnComplete(StopPunchSacle);
            }
        }

        private void StopPunchSacle()
        {
            if (_scaleTweener != null)
            {
                transform.localScale = Vector3.one;
                // Kill(false) stops without completing the tween, and the field is cleared so the
                // next Setup can start a new punch.
                _scaleTweener.Kill(false);
                _scaleTweener = null;
            }
        }
    }
}
