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
            GameObject obj = new GameObject(name);

            // SetParent keeps the world pose, so local values are adjusted to the parent. A null
            // parent leaves the object at the scene root.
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

            return obj.AddComponent<T>();
        }
    }
}
