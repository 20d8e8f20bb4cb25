using System.Collections;
using BeldeRen;
using UnityEngine.SceneManagement;

namespace ObmeRix
{
    /// <summary>
    /// The loader of the "GameLoading" scene. XScene.ChangeScene loads that scene with the target
    /// remembered; on start the loader shows the loading scene for one frame and then loads the
    /// target, which ends the change when it enters.
    /// </summary>
    public class GameSceneLoader : ISceneLoader
    {
        private void Start()
        {
            if (string.IsNullOrEmpty(XScene.NextSceneName))
            {
                Log.Error("[GameSceneLoader] 불러올 씬이 정해지지 않았습니다.");
                return;
            }

            Load(XScene.PrevSceneName, XScene.NextSceneName);
        }

        protected override IEnumerator OnAsyncLoad(string prevSceneName, string targetSceneName)
        {
            Log.Info("[GameSceneLoader] 씬을 불러옵니다. {0} -> {1}", prevSceneName, targetSceneName);

            yield return null;

            LoadCoroutine = null;
            SceneManager.LoadScene(targetSceneName);
        }
    }
}
