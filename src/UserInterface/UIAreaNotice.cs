/*
 * Shows a pooled text notice that fades in, sets its text, then fades out with Despawn as the
 * fader's callback so the object can go back to ResourcesManager.
 */
using DG.Tweening;

using Lean.Pool;

using TMPro;

using ObmeRix.Resource;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIAreaNotice : XBehaviour, IPoolable
    {
        public UnityEngine.Vector3 Offest;

        private TextMeshProUGUI _noticeText;
        private UICanvasGroupFader _canvasGroupFader;

        protected void Awake()
        {
            _canvasGroupFader = GetComponent<UICanvasGroupFader>();
            _noticeText = GetComponentInChildren<TextMeshProUGUI>();
        }

        public void OnSpawn()
        {
            // Each spawn puts the reused instance back at the Offest position.
            rectTransform.anchoredPosition3D = Offest;
        }

        public void OnDespawn()
        {
        }

        private void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        public void Setup(string content)
        {
            // FadeIn is called before the text is set and FadeOut after it, with Despawn as its
            // callback.
            _canvasGroupFader?.FadeIn();

            SetText(content);
            _canvasGroupFader?.FadeOut(Despawn);
        }

        private void SetText(string content)
        {
            if (_noticeText != null)
            {
                _noticeText.text = content;
            }
        }
    }
}
