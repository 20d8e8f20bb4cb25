/*
 * Base class for pooled pop-up messages. It holds fade timing, the canvas fader, the frame and
 * icon animations, and the name and description texts. Subclasses override whichever of the three
 * Setup overloads they need; the base versions do nothing. Despawn invokes the stored callback,
 * then returns the object through ResourcesManager, and OnDespawn kills a running fade. The icon
 * hit effect runs as one coroutine tracked in _coroutineItemIcon.
 */
using DG.Tweening;
using Lean.Pool;
using System.Collections;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    public class UIMessage : XBehaviour, IPoolable
    {
        /// <summary>
        /// Subclasses use these as the length of each text fade and the gap between staggered
        /// starts.
        /// </summary>
        public float FadeDuration = 1f;
        public float FadeDelayTime = 1f;

        public UICanvasGroupFader CanvasGroupFader;
        public TSUIAnimationImage FrameAnimationImage;
        public TSUIAnimationImage IconAnimationImage;

        public UILocalizedText NameText;
        public UILocalizedText DescText;

        protected Coroutine _coroutineItemIcon;
        protected UnityAction _onDespawnCallback;
        public override void AutoGetComponents()
        {
            CanvasGroupFader = GetComponent<UICanvasGroupFader>();
            FrameAnimationImage = FindComponent<TSUIAnimationImage>("Frame Image");
            IconAnimationImage = FindComponent<TSUIAnimationImage>("Item Image");
            NameText = FindComponent<UILocalizedText>("#Text/Name Text");
            DescText = FindComponent<UILocalizedText>("#Text/Desc Text");
        }

        public void OnDespawn()
        {
            if (CanvasGroupFader != null)
            {
                CanvasGroupFader.KillFade();
            }
        }

        public void OnSpawn()
        {
        }

        public void Despawn()
        {
            // The callback runs before the object is despawned.
            _onDespawnCallback?.Invoke();

            ResourcesManager.Despawn(gameObject);
        }

        public virtual void Setup(ItemNames itemName, UnityAction onDespawn)
        {
        }

        public virtual void Setup(RuneNames runeName, UnityAction onDespawn)
        {
        }

        public virtual void Setup(VItem itemInfo)
        {
        }

        protected void StartIconHitEffect()
        {
            // Stopping first keeps a restart from running two hit-effect coroutines on the same
            // icon.
            StopIconHitEffect();

            if (IconAnimationImage != null)
            {
                _coroutineItemIcon = StartXCoroutine(ProcessIconShader());
            }
        }

        protected void StopIconHitEffect()
        {
            StopXCoroutine(ref _coroutineItemIcon);
        }
        protected IEnumerator ProcessIconShader()
        {
            // The effect lasts 0.3 seconds. The icon is hidden with hit blend 0.1, is shown again
            // once under 0.15 seconds remain (about halfway), and the blend returns to 0 at the
            // end.
            float waitTime = 0.3f;
            IconAnimationImage.gameObject.SetActive(false);
            IconAnimationImage.SetHitEffectBlend(0.1f);

            while (waitTime > 0f)
            {
                if (waitTime < 0.15f)
                {
                    if (IconAnimationImage.gameObject.activeInHierarchy == false)
                    {
                        IconAnimationImage.gameObject.SetActive(true);
                    }
                }

                waitTime -= Time.deltaTime;

                yield return null;
            }

            IconAnimationImage.SetHitEffectBlend(0f);
            // The handle is cleared when the coroutine finishes, so the field no longer refers to
            // it.
            _coroutineItemIcon = null;
        }
    }
}
