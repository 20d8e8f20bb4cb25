// Stand-in for Lean.Pool.LeanPool (Lean Pool plugin): the static spawn/despawn entry. Spawn finds (or makes)
// the pool of the prefab and remembers which pool each clone came from in Links; Despawn returns the clone to
// that pool. Despawning an object no pool spawned destroys it (after the delay), as the plugin does.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    public static class LeanPool
    {
        /// <summary>Spawned clone -> the pool it came from.</summary>
        public static Dictionary<Object, LeanGameObjectPool> Links = new Dictionary<Object, LeanGameObjectPool>();

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            return Spawn(prefab, position, rotation, parent, true);
        }

        /// <summary>With worldPosition true, position and rotation are world space, else local to parent.</summary>
        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent, bool worldPosition)
        {
            if (prefab == null)
            {
                Debug.LogError("LeanPool: attempting to spawn a null prefab.");
                return null;
            }

            LeanGameObjectPool pool = null;
            if (!LeanGameObjectPool.TryFindPoolByPrefab(prefab, ref pool))
            {
                pool = LeanGameObjectPool.Create(prefab);
            }

            GameObject clone = pool.Spawn(position, rotation, parent, worldPosition);
            if (clone != null)
            {
                Links[clone] = pool;
            }
            return clone;
        }

        public static void Despawn(GameObject clone, float delay = 0f)
        {
            if (clone == null)
            {
                return;
            }

            LeanGameObjectPool pool;
            if (Links.TryGetValue(clone, out pool) && pool != null)
            {
                pool.Despawn(clone, delay);
                return;
            }

            Links.Remove(clone);
            Debug.LogWarning("LeanPool: you're attempting to despawn " + clone.name + ", but it wasn't spawned from a pool. It will be destroyed instead.");
            Object.Destroy(clone, delay);
        }
    }
}
