/*
 * Gives an XBehaviour-derived type T a single scene-wide instance. Instance first looks for an
 * existing T and creates a new named GameObject only when none exists. Awake keeps the first
 * instance alive across scene loads and destroys the GameObject of any later duplicate. Static
 * fields belong to each closed generic type, so every T has its own instance, lock and quit flag.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class SingletonMonoBehaviour<T> : XBehaviour
        where T : XBehaviour
    {
        private static object _lock = new object();
        private static bool _applicationIsQuitting = false;

        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_applicationIsQuitting == true)
                {
                    WarningNoAccess();
                    // Since T is a class type, default here is null, so callers must handle a
                    // missing instance during shutdown.
                    return default;
                }

                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = FindObjectOfType<T>();

                        if (_instance == null)
                        {
                            CreateInstance();
                        }
                        else if (FindObjectsOfType<T>().Length > 1)
                        {
                            WarningOnlyOneSingleton();
                        }
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// 싱글톤 인스턴스를 생성합니다.
        /// </summary>
        public static void CreateInstance()
        {
            if (_instance == null)
            {
                GameObject singleton = new GameObject();

                // AddComponent runs Awake on the new active component immediately, and Awake has
                // already stored it in _instance by the time this assignment repeats it.
                _instance = singleton.AddComponent<T>();
                singleton.name = ("@" + typeof(T).ToString());
                ProgressCreateSingleton(singleton);
            }
            else
            {
                ProgressUseCreatedSingleton();
            }
        }

        protected virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = this as T;
                Log.Info("싱글톤을 설정합니다. {0}", TSComponentEx.GetHierarchyName(this));
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // The object is kept when Instance already found and stored this same component
                // before its Awake ran.
                if (_instance.Equals(this) == false)
                {
                    Destroy(gameObject);
                }
            }
        }

        protected virtual void OnApplicationQuit()
        {
            // Once this flag is set, nothing in this class clears it, so Instance returns null
            // from here on.
            _applicationIsQuitting = true;
        }

        private static void ProgressCreateSingleton(GameObject singleton)
        {
        }

        private static void ProgressUseCreatedSingleton()
        {
        }

        private static void WarningNoAccess()
        {
        }

        private static void WarningOnlyOneSingleton()
        {
        }
    }
}
