using UnityEngine.SceneManagement;

namespace BeldeRen
{
    /// <summary>
    /// The root behaviour of a scene. It turns the object's life into scene hooks:
    /// OnCreateScene (Awake), OnEnterScene (Start, after the global events are registered),
    /// OnExitScene (when this scene starts a change) and OnDestroyScene (when it is unloaded).
    /// A change goes through a loading scene: ChangeScene remembers the target, loads the loading
    /// scene, and its loader loads the target. IsChangeScene stays true from ChangeScene until the
    /// target scene enters.
    /// </summary>
    public class XScene : XBehaviour
    {
        public static bool IsChangeScene { get; private set; }

        /// <summary>
        /// The scene that started the current (or last) change.
        /// </summary>
        public static string PrevSceneName { get; private set; } = string.Empty;

        /// <summary>
        /// The scene the current (or last) change goes to.
        /// </summary>
        public static string NextSceneName { get; private set; } = string.Empty;

        protected virtual void Awake()
        {
            OnCreateScene();
        }

        protected override void OnStart()
        {
            IsChangeScene = false;

            base.OnStart();

            OnEnterScene();
        }

        protected override void OnRelease()
        {
            base.OnRelease();

            OnDestroyScene();
        }

        protected virtual void OnCreateScene()
        {
        }

        protected virtual void OnEnterScene()
        {
        }

        protected virtual void OnExitScene()
        {
        }

        protected virtual void OnDestroyScene()
        {
        }

        /// <summary>
        /// Only one change runs at a time: while one is in progress every other request is
        /// refused. Changing to the scene already shown is allowed and reloads it.
        /// </summary>
        public bool DetermineChangeScene(string sceneName)
        {
            if (string.IsNullOrEmpty(sceneName))
            {
                Log.Warning("[XScene] 이동할 씬의 이름이 없습니다.");
                return false;
            }

            if (IsChangeScene)
            {
                Log.Warning("[XScene] 씬을 전환하는 중에는 다른 씬({0})으로 이동할 수 없습니다. 이동 중인 씬: {1}", sceneName, NextSceneName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Leaves this scene for sceneName through the loading scene. Without a loading scene the
        /// target loads directly.
        /// </summary>
        public void ChangeScene(string sceneName, string loadingSceneName)
        {
            IsChangeScene = true;
            PrevSceneName = SceneManager.GetActiveScene().name;
            NextSceneName = sceneName;

            Log.Info("[XScene] 씬을 전환합니다. {0} -> {1} (로딩 씬: {2})", PrevSceneName, NextSceneName, loadingSceneName);

            OnExitScene();

            if (string.IsNullOrEmpty(loadingSceneName))
            {
                SceneManager.LoadScene(sceneName);
            }
            else
            {
                SceneManager.LoadScene(loadingSceneName);
            }
        }
    }
}
