using BeldeRen;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Spawns visual effects from a prefab or from a prefab name (looked up by PathManager).
    /// Returns the effect's VFX component, or null when the prefab is missing or has none.
    /// </summary>
    public static class VFXManager
    {
        public static VFX Spawn(GameObject prefab, Vector3 position, bool usePool = true)
        {
            if (prefab == null)
            {
                Log.Warning(LogTags.Effect, "[VFXManager] 이펙트 프리팹이 설정되지 않았습니다.");
                return null;
            }

            GameObject clone = ResourcesManager.Instantiate(prefab, position, usePool);
            return Setup(clone, usePool);
        }

        /// <summary>
        /// The effect becomes a child of parent (it follows it), keeping the prefab's offset.
        /// </summary>
        public static VFX Spawn(GameObject prefab, Transform parent)
        {
            if (prefab == null)
            {
                Log.Warning(LogTags.Effect, "[VFXManager] 이펙트 프리팹이 설정되지 않았습니다.");
                return null;
            }

            GameObject clone = ResourcesManager.Instantiate(prefab, parent, true);
            if (clone != null && parent != null)
            {
                clone.transform.position = parent.position + prefab.transform.position;
            }

            return Setup(clone, true);
        }

        public static VFX Spawn(string prefabName, Vector3 position, bool usePool = true)
        {
            return Spawn(LoadPrefab(prefabName), position, usePool);
        }

        public static VFX Spawn(string prefabName, Transform parent)
        {
            return Spawn(LoadPrefab(prefabName), parent);
        }

        private static GameObject LoadPrefab(string prefabName)
        {
            if (string.IsNullOrEmpty(prefabName))
            {
                return null;
            }

            return ResourcesManager.LoadResource<GameObject>(PathManager.FindPrefabPath(prefabName));
        }

        private static VFX Setup(GameObject clone, bool usePool)
        {
            if (clone == null)
            {
                return null;
            }

            VFX vfx = clone.GetComponent<VFX>();
            if (vfx != null)
            {
                vfx.IsPooled = usePool;
            }

            return vfx;
        }
    }
}
