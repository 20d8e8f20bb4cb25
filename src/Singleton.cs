/*
 * Lazily creates one shared instance of any class with a public parameterless constructor on first
 * access to Instance, using double-checked locking so that concurrent first calls build only one
 * instance.
 */
namespace ObmeRix
{
    using UnityEngine;

    public class Singleton<T> where T : class, new()
    {
        private static readonly object padlock = new System.Object();
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new T();
                        }
                    }
                }

                return instance;
            }
        }
    }
}
