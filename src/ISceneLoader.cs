/*
 * Base for components that load a scene inside a coroutine. Load starts the subclass's OnAsyncLoad
 * and keeps the coroutine in LoadCoroutine. While that property is set, later calls return null
 * instead of starting a second load.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 게임 메인 씬 로딩을 담당 
    /// </summary>
    public abstract class ISceneLoader : MonoBehaviour
    {
        protected abstract IEnumerator OnAsyncLoad(string prevSceneName, string targetSceneName);

        protected Coroutine LoadCoroutine { get; set; }

        public Coroutine Load(string prevSceneName, string targetSceneName)
        {
            // This class never clears LoadCoroutine. Only a subclass can reset it to allow another
            // load.
            if ((gameObject == null) || (LoadCoroutine != null))
            {
                return null;
            }

            try
            {
                LoadCoroutine = StartCoroutine(OnAsyncLoad(prevSceneName, targetSceneName));
                return LoadCoroutine;
            }
            catch (Exception e)
            {
                // A failure is logged with the target scene name, and null is returned just like a
                // refused call.
                Debug.LogError("Failed to load " + targetSceneName + " scene: " + e.Message);
                return null;
            }
        }
    }
}
