/*
 * Wraps a UICanvasGroupFader for pooled UI objects. Awake records the fader's inspector durations
 * and delays as defaults and registers Despawn as the fader's completed callback, which hands the
 * object back through ResourcesManager. Each spawn moves the object back to the anchor origin and
 * restores those defaults. As a result, timings changed with SetFadeInTime or SetFadeOutTime last
 * only until the next spawn. Without a fader, every method does nothing.
 */
using Lean.Pool;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {

    public class UIFader : XBehaviour, IPoolable {

        public UICanvasGroupFader Fader;

        /// <summary>
        /// Snapshot of the fader's timings taken once in Awake. ResetFadeTime copies it back, and
        /// it stays at zero if no fader was assigned by then.
        /// </summary>
        private float _defalutFadeInDuration;
        private float _defalutFadeOutDuration;
        private float _defalutFadeInDelayTime;
        private float _defalutFadeOutDelayTime;

        public override void AutoGetComponents() {
            Fader = GetComponent<UICanvasGroupFader>();
        }

        protected void Awake() {
            if (Fader != null) {
                _defalutFadeInDuration = Fader.FadeInDuration;
                _defalutFadeOutDuration = Fader.FadeOutDuration;
                _defalutFadeInDelayTime = Fader.FadeInDelayTime;
                _defalutFadeOutDelayTime = Fader.FadeOutDelayTime;
                // Registered once per instance, so reusing the object from the pool does not add
                // the callback again.
                Fader.SetCompeletedCallback(Despawn);
            }
        }

        public void OnSpawn() {
            // A reused instance may still carry its last position, so it is reset to zero before
            // being shown again.
            rectTransform.anchoredPosition3D = Vector3.zero;
            // Undoes any per-use overrides so each spawn starts from the recorded timings.
            ResetFadeTime();
        }

        public void OnDespawn() {

        }

        public void Despawn() {
            ResourcesManager.Despawn(gameObject);
        }

        public void ResetFadeTime() {
            if (Fader != null) {
                Fader.FadeInDuration = _defalutFadeInDuration;
                Fader.FadeOutDuration = _defalutFadeOutDuration;
                Fader.FadeInDelayTime = _defalutFadeInDelayTime;
                Fader.FadeOutDelayTime = _defalutFadeOutDelayTime;
            }
        }

        /// <summary>
        /// Changes only the fade-in pair. Fade-out values keep whatever was set last.
        /// </summary>
        public void SetFadeInTime(float fadeInDuration, float fadeInDelayTime) {
            if (Fader != null) {
                Fader.FadeInDuration = fadeInDuration;
                Fader.FadeInDelayTime = fadeInDelayTime;
            }
        }

        public void SetFadeOutTime(float fadeOutDuration, float fadeOutDelayTime) {
            if (Fader != null) {
                Fader.FadeOutDuration = fadeOutDuration;
                Fader.FadeOutDelayTime = fadeOutDelayTime;
            }
        }

        public void FadeInOut() {
            Fader?.FadeInOut();
        }

        public void FadeOut() {
            Fader?.FadeOut();
        }
    }
}
