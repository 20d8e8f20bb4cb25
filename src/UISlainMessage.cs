/*
 * Pooled "slain" banner. Setup stores the despawn callback and fades the canvas group in. It fades
 * the icon in after FadeDuration and the description after twice that, queues a fade-out that ends
 * in Despawn, and plays the completion sound. Despawn invokes the callback and returns the object
 * to the pool, and OnDespawn kills the running fade.
 */
using Lean.Pool;
using BeldeRen;
using ObmeRix.Audio;
using ObmeRix.Resource;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix
{
    public class UISlainMessage : XBehaviour, IPoolable
    {
        public Image IconImage;

        public Image DescImage;
        public UICanvasGroupFader CanvasGroupFader;
        public float FadeDuration;

        /// <summary>
        /// Set by Setup and invoked by Despawn before the object leaves the scene.
        /// </summary>
        private UnityAction _onDespawnCallback;

        public override void AutoGetComponents()
        {
            CanvasGroupFader = GetComponent<UICanvasGroupFader>();
            IconImage = FindComponent<Image>("Icon Image");
            DescImage = FindComponent<Image>("#Description/Desc Image");
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
            CanvasGroupFader.KillFade();
        }

        public void Despawn()
        {
            _onDespawnCallback?.Invoke();
            ResourcesManager.Despawn(gameObject);
        }

        public void Setup(UnityAction onDespawn)
        {
            _onDespawnCallback = onDespawn;
            // The group fades in before the fade-out is queued, so the fader handles both within
            // one Setup call.
            CanvasGroupFader.FadeIn();

            if (IconImage != null)
            {
                // The fade duration also serves as the stagger. Example: FadeDuration 0.5 starts
                // the icon at 0.5s and the description at 1s.
                _ = IconImage.FadeIn(1f, FadeDuration, FadeDuration);
            }

            if (DescImage != null)
            {
                _ = DescImage.FadeIn(1f, FadeDuration, FadeDuration * 2F);
            }

            if (CanvasGroupFader != null)
            {
                CanvasGroupFader.FadeOut(Despawn);
            }

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Complete_Quest);
        }
    }
}
