using BeldeRen;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// A spawned visual effect. With a Duration it despawns itself that many seconds after it
    /// appears; with 0 it stays until ForceDespawn (an effect that follows a character).
    /// </summary>
    public class VFX : XBehaviour
    {
        public float Duration;

        private Coroutine _despawnCoroutine;

        /// <summary>
        /// Set by VFXManager when the effect came from the pool, so it goes back there.
        /// </summary>
        public bool IsPooled { get; set; }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            if (Duration > 0f)
            {
                StopXCoroutine(ref _despawnCoroutine);
                _despawnCoroutine = CoroutineNextTimer(Duration, ForceDespawn);
            }
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            StopXCoroutine(ref _despawnCoroutine);
        }

        /// <summary>
        /// Despawns at once, before the end of its Duration.
        /// </summary>
        public void ForceDespawn()
        {
            StopXCoroutine(ref _despawnCoroutine);

            if (IsPooled)
            {
                ResourcesManager.Despawn(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
