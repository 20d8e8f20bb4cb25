// Stand-in for Lean.Pool.LeanGameObjectPool (Lean Pool plugin): the pool of one prefab, a component on its
// own scene object. Spawn reuses a stored inactive clone or instantiates a new one, places and activates it,
// then calls OnSpawn on the IPoolable components of the clone itself, not of its children (the plugin's default
// IPoolable notification); Despawn calls OnDespawn, deactivates the clone and keeps it under the pool object.
// Delayed despawns count down in the pool's Update with Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    /// <summary>
    /// Keeps one prefab's clones in two lists, spawned and stored, plus a static registry of pools
    /// that is searched by prefab newest first, dropping destroyed pools on the way. Spawn reuses
    /// the most recently stored clone, skipping destroyed ones, or else instantiates a new one, and
    /// records it as spawned. Despawn with a delay only queues the clone, keeping the shorter delay
    /// if it is already queued; Update counts these down and despawns those still spawned. An
    /// immediate despawn of a clone that is not in the spawned list only warns; otherwise it also
    /// drops the clone's queued entries and its LeanPool.Links entry. Destroying the pool
    /// unregisters it and removes its links.
    /// </summary>
    public class LeanGameObjectPool : MonoBehaviour
    {
        private sealed class DelayedDespawn
        {
            public GameObject Clone;
            public float Life;
        }

        private static readonly List<LeanGameObjectPool> s_instances = new List<LeanGameObjectPool>();

        /// <summary>The prefab this pool clones.</summary>
        public GameObject Prefab;

        private readonly List<GameObject> _spawned = new List<GameObject>();
        private readonly List<GameObject> _despawned = new List<GameObject>();
        private readonly List<DelayedDespawn> _delayedDespawns = new List<DelayedDespawn>();

        public static bool TryFindPoolByPrefab(GameObject prefab, ref LeanGameObjectPool foundPool)
        {
            for (int i = s_instances.Count - 1; i >= 0; i--)
            {
                LeanGameObjectPool pool = s_instances[i];
                if (pool == null)
                {
                    s_instances.RemoveAt(i);
                    continue;
                }
                if (pool.Prefab == prefab)
                {
                    foundPool = pool;
                    return true;
                }
            }
            return false;
        }

        /// <summary>Makes the pool object for a prefab that has none yet.</summary>
        internal static LeanGameObjectPool Create(GameObject prefab)
        {
            GameObject poolObject = new GameObject("LeanPool (" + prefab.name + ")");
            LeanGameObjectPool pool = poolObject.AddComponent<LeanGameObjectPool>();
            pool.Prefab = prefab;
            s_instances.Add(pool);
            return pool;
        }

        /// <summary>With worldPosition true, position and rotation are world space, else local to parent.</summary>
        public GameObject Spawn(Vector3 position, Quaternion rotation, Transform parent = null, bool worldPosition = true)
        {
            if (Prefab == null)
            {
                Debug.LogError("LeanGameObjectPool: attempting to spawn from a pool with no prefab.");
                return null;
            }

            GameObject clone = null;
            while (_despawned.Count > 0 && clone == null)
            {
                clone = _despawned[_despawned.Count - 1];
                _despawned.RemoveAt(_despawned.Count - 1);
            }

            if (clone != null)
            {
                Transform cloneTransform = clone.transform;
                cloneTransform.SetParent(parent, false);
                if (worldPosition)
                {
                    cloneTransform.position = position;
                    cloneTransform.rotation = rotation;
                }
                else
                {
                    cloneTransform.localPosition = position;
                    cloneTransform.localRotation = rotation;
                }
                clone.SetActive(true);
            }
            else
            {
                if (worldPosition)
                {
                    clone = Instantiate(Prefab, position, rotation, parent);
                }
                else
                {
                    clone = Instantiate(Prefab, parent, false);
                    clone.transform.localPosition = position;
                    clone.transform.localRotation = rotation;
                }
                clone.name = Prefab.name;
                if (!clone.activeSelf)
                {
                    clone.SetActive(true);
                }
            }

            _spawned.Add(clone);
            SendNotification(clone, true);
            return clone;
        }

        /// <summary>Despawns now, or after delay seconds of game time.</summary>
        public void Despawn(GameObject clone, float delay = 0f)
        {
            if (clone == null)
            {
                return;
            }
            if (delay > 0f)
            {
                for (int i = 0; i < _delayedDespawns.Count; i++)
                {
                    if (_delayedDespawns[i].Clone == clone)
                    {
                        if (delay < _delayedDespawns[i].Life)
                        {
                            _delayedDespawns[i].Life = delay;
                        }
                        return;
                    }
                }
                _delayedDespawns.Add(new DelayedDespawn { Clone = clone, Life = delay });
                return;
            }

            if (!_spawned.Remove(clone))
            {
                Debug.LogWarning("LeanGameObjectPool: you're attempting to despawn " + clone.name + ", but it's not spawned from this pool.");
                return;
            }
            RemoveDelayed(clone);
            LeanPool.Links.Remove(clone);

            SendNotification(clone, false);
            clone.SetActive(false);
            clone.transform.SetParent(transform, false);
            _despawned.Add(clone);
        }

        private void RemoveDelayed(GameObject clone)
        {
            for (int i = _delayedDespawns.Count - 1; i >= 0; i--)
            {
                if (_delayedDespawns[i].Clone == clone)
                {
                    _delayedDespawns.RemoveAt(i);
                }
            }
        }

        private static void SendNotification(GameObject clone, bool spawn)
        {
            IPoolable[] poolables = clone.GetComponents<IPoolable>();
            for (int i = 0; i < poolables.Length; i++)
            {
                if (spawn)
                {
                    poolables[i].OnSpawn();
                }
                else
                {
                    poolables[i].OnDespawn();
                }
            }
        }

        private void Update()
        {
            for (int i = _delayedDespawns.Count - 1; i >= 0; i--)
            {
                if (i >= _delayedDespawns.Count)
                {
                    continue;
                }
                DelayedDespawn delayed = _delayedDespawns[i];
                if (delayed.Clone == null)
                {
                    _delayedDespawns.RemoveAt(i);
                    continue;
                }
                delayed.Life -= Time.deltaTime;
                if (delayed.Life <= 0f)
                {
                    _delayedDespawns.RemoveAt(i);
                    if (_spawned.Contains(delayed.Clone))
                    {
                        Despawn(delayed.Clone);
                    }
                }
            }
        }

        private void OnDestroy()
        {
            s_instances.Remove(this);
            List<Object> unlinked = new List<Object>();
            foreach (KeyValuePair<Object, LeanGameObjectPool> link in LeanPool.Links)
            {
                if (link.Value == this)
                {
                    unlinked.Add(link.Key);
                }
            }
            for (int i = 0; i < unlinked.Count; i++)
            {
                LeanPool.Links.Remove(unlinked[i]);
            }
        }
    }
}
