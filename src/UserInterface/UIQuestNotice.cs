/*
 * Shows a pooled quest notice with text and an optional icon, fades it out with Despawn as the
 * callback, and resizes its root to the text's size after the text changes. A callback set through
 * RegisternDespawnCallback runs once when the object is returned to the pool.
 */
using DG.Tweening;

using Lean.Pool;

using TMPro;

using UnityEngine.Events;
using UnityEngine.UI;

using ObmeRix.Resource;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIQuestNotice : XBehaviour, IPoolable
    {
        public UICanvasGroupFader CanvasGroupFader;
        public TextMeshProUGUI NoticeText;
        public Image IconImage;

        private UnityAction OnDespawnCallback;

        public override void AutoGetComponents()
        {
            CanvasGroupFader = GetComponent<UICanvasGroupFader>();
            NoticeText = GetComponentInChildren<TextMeshProUGUI>();
            IconImage = this.FindComponent<Image>("Notice Text/Icon Image");
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
            // Cleared after running, so a callback fires for one use only; registering again
            // replaces any earlier callback.
            if (OnDespawnCallback != null)
            {
                OnDespawnCallback.Invoke();
                OnDespawnCallback = null;
            }
        }

        private void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        public void Setup(string content)
        {
            // A pooled instance may still show an icon from a previous setup, so the text-only
            // overload hides it.
            DeactiveIconImage();
            SetText(content);
            CanvasGroupFader?.FadeOut(Despawn);
        }

        public void Setup(string content, string spriteName)
        {
            SetIconImage(spriteName);
            SetText(content);
            CanvasGroupFader?.FadeOut(Despawn);
        }

        private void DeactiveIconImage()
        {
            if (IconImage != null)
            {
                IconImage.gameObject.SetActive(false);
            }
        }

        private void SetIconImage(string spriteName)
        {
            if (IconImage != null)
            {
                IconImage.SetSprite(spriteName);
                IconImage.gameObject.SetActive(true);
            }
        }

        private void SetText(string content)
        {
            if (NoticeText != null)
            {
                NoticeText.SetText(content);
                // The root size is copied later through CoroutineNextFrame, not right after the
                // text is set.
                CoroutineNextFrame(RefreshSize);
            }
        }

        private void RefreshSize()
        {
            rectTransform.sizeDelta = NoticeText.rectTransform.sizeDelta;
        }

        public void RegisternDespawnCallback(UnityAction action)
        {
            OnDespawnCallback = action;
        }
    }
}
