/*
 * Static helpers that create GameObjects under a parent, plus null-guarded component and hierarchy
 * lookups. Each lookup extension checks the GameObject for null and passes its transform to the
 * matching TSComponentEx method. A null object gives default, an empty array or an empty string
 * instead.
 */
using UnityEngine;

namespace BeldeRen
{
    public static class TSGameObjectEx
    {
        /// <summary>
        /// 게임오브젝트를 생성합니다.
        /// </summary>
        public static GameObject CreateGameObject(string name, Transform parent)
        {
            // The new object starts at the world origin, and SetParent keeps world position by
            // default, so under a moved parent its local position is not zero. A null parent
            // leaves it at the scene root.
            GameObject obj = new GameObject(name);

            obj.transform.SetParent(parent);
            return obj;
        }

        /// <summary>
        /// 컴포넌트가 부착된 게임오브젝트를 생성하여 컴포넌트를 반환합니다.
        /// </summary>
        public static T CreateGameObject<T>(string name, Transform parent) where T : Component
        {
            GameObject obj = new GameObject(name);
            obj.transform.SetParent(parent);

            // AddComponent returns the new component, and the object itself is reachable through
            // the component's gameObject property.
            return obj.AddComponent<T>();
        }

        #region Find

        public static T FindComponent<T>(this GameObject gameObject, string name)
        {
            return gameObject != null ? TSComponentEx.FindComponent<T>(gameObject.transform, name) : default(T);
        }

        public static T[] FindComponentsInChildren<T>(this GameObject gameObject, string name)
        {
            // A null object yields an empty array instead of null, so callers can loop over the
            // result without a check.
            return gameObject != null ? TSComponentEx.FindComponentsInChildren<T>(gameObject.transform, name) : new T[0];
        }

        public static T FindFirstParentComponent<T>(this GameObject gameObject)
        {
            return gameObject != null ? TSComponentEx.FindFirstParentComponent<T>(gameObject.transform) : default(T);
        }

        /// <summary>
        /// GetComponent under the name the callers use for a lookup that allocates nothing.
        /// </summary>
        public static T GetComponentNoAlloc<T>(this GameObject gameObject)
        {
            return gameObject != null ? gameObject.GetComponent<T>() : default(T);
        }

        public static string GetHierarchyName(this GameObject gameObject)
        {
            return gameObject != null ? TSComponentEx.GetHierarchyName(gameObject.transform) : string.Empty;
        }

        /// <summary>
        /// Sets the layer of this object only; children keep theirs.
        /// </summary>
        public static void SetLayer(this GameObject gameObject, int layer)
        {
            // A null object is ignored without any effect.
            if (gameObject != null)
            {
                gameObject.layer = layer;
            }
        }

        #endregion
    }
}
