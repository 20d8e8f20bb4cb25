/*
 * A pooled UI animation image that, each time it starts or is re-enabled after starting, either
 * despawns at once while a popup is open (if DespawnOpenPopup is set) or plays its sprite
 * sequence. If DespawnLastAnimationCount is set, it also despawns once that sequence ends.
 */
using System.Collections;
using Lean.Pool;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class TSUIAnimationEffect : TSUIAnimationImage, IPoolable
    {
        public bool DespawnLastAnimationCount; // 애니메이션이 끝난 후 디스폰합니다.
        public bool DespawnOpenPopup; // 팝업이 열려있는 경우 디스폰합니다.

        protected override void OnStart()
        {
            base.OnStart();

            Initialize();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            // Before Start has run, OnStart does the setup, so this guard keeps the first enable
            // from running Initialize twice.
            if (IsStarted)
            {
                Initialize();
            }
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
        }

        private void Initialize()
        {
            if (DespawnOpenPopup && UIManager.Instance.PopupManager.IsOpenPopup)
            {
                ResourcesManager.Despawn(gameObject);
                return;
            }

            PlayOnlyOneCoroutine(Sprites);
            if (DespawnLastAnimationCount)
            {
                StartXCoroutine(ProcessDespawn());
            }
        }

        private IEnumerator ProcessDespawn()
        {
            // Waits for the single-play coroutine field to be cleared, which marks the end of the
            // sprite sequence.
            yield return new WaitUntil(() => _onlyOneCorutine == null);
            ResourcesManager.Despawn(gameObject);
        }
    }
}
