using BeldeRen;
using Lean.Pool;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Returns its pooled object to the pool LifeTime seconds after each spawn, or when Despawn is
    /// called first. A LifeTime of 0 keeps the object until Despawn.
    /// </summary>
    public class AutoDespawn : XBehaviour, IPoolable
    {
        public float LifeTime;

        private Coroutine _despawnCoroutine;

        public void OnSpawn()
        {
            StopXCoroutine(ref _despawnCoroutine);
            if (LifeTime > 0f)
            {
                _despawnCoroutine = CoroutineNextTimer(LifeTime, Despawn);
            }
        }

        public void OnDespawn()
        {
            StopXCoroutine(ref _despawnCoroutine);
        }

        public void Despawn()
        {
            _despawnCoroutine = null;
            ResourcesManager.Despawn(gameObject);
        }
    }
}
