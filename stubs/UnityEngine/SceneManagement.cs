// Stand-in for UnityEngine.SceneManagement (Unity engine): SceneManager, Scene and LoadSceneMode. A scene is the
// builder that the start registered with Engine.RegisterScene. LoadScene(name) called inside a frame takes effect
// at the start of the next frame; called outside a frame (the start program, a test) it takes effect at once. A
// Single load destroys every root object that is not DontDestroyOnLoad, makes the new scene active and runs its
// builder. An unregistered name logs an error and loads nothing, as Unity does for a scene missing from the build.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        /// <summary>
        /// Only Single is declared, so every load here replaces the loaded scenes; Unity's
        /// LoadSceneMode also has Additive.
        /// </summary>
        Single = 0,
    }

    public struct Scene
    {
        private readonly int m_Handle;

        internal Scene(int handle)
        {
            m_Handle = handle;
        }

        public int handle => m_Handle;
        public string name => SceneManager.Record(m_Handle)?.Name;
    }

    public class SceneManager
    {
        internal sealed class SceneRecord
        {
            public string Name;
            public bool Loaded;
        }

        internal const int DontDestroyOnLoadHandle = 1;
        private const int kFirstSceneHandle = 2;

        private static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        private static readonly Dictionary<int, SceneRecord> s_Scenes = new Dictionary<int, SceneRecord>();
        private static readonly List<string> s_Pending = new List<string>();
        private static int s_NextHandle = kFirstSceneHandle;
        private static int s_ActiveHandle;
        private static int s_BuildingHandle;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            EnsureInitialScene();
            return new Scene(s_ActiveHandle);
        }

        /// <summary>
        /// Only a scene name is accepted; Unity also has overloads that take a build index or a
        /// LoadSceneMode.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!CheckRegistered(sceneName))
            {
                return;
            }
            if (Engine.InFrame)
            {
                s_Pending.Add(sceneName);
            }
            else
            {
                PerformLoad(sceneName);
            }
        }

        #region stand-in internals

        internal static SceneRecord Record(int handle)
        {
            EnsureInitialScene();
            return s_Scenes.TryGetValue(handle, out SceneRecord record) ? record : null;
        }

        // The scene a new GameObject belongs to.
        internal static int CreationHandle
        {
            get
            {
                EnsureInitialScene();
                return s_BuildingHandle != 0 ? s_BuildingHandle : s_ActiveHandle;
            }
        }

        internal static void Register(string sceneName, Action build)
        {
            s_Builders[sceneName] = build;
        }

        // Frame start: runs the loads requested since the last frame.
        internal static void ProcessPendingLoads()
        {
            if (s_Pending.Count == 0)
            {
                return;
            }
            string[] pending = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (string sceneName in pending)
            {
                PerformLoad(sceneName);
            }
        }

        internal static void ResetState()
        {
            s_Pending.Clear();
            s_Scenes.Clear();
            s_NextHandle = kFirstSceneHandle;
            s_ActiveHandle = 0;
            s_BuildingHandle = 0;
        }

        private static void EnsureInitialScene()
        {
            if (s_ActiveHandle != 0)
            {
                return;
            }
            s_Scenes[DontDestroyOnLoadHandle] = new SceneRecord { Name = "DontDestroyOnLoad", Loaded = true };
            s_ActiveHandle = s_NextHandle++;
            // Before any load, the active scene has an empty name, so GetActiveScene().name is
            // empty; in Unity it names the scene the player started in.
            s_Scenes[s_ActiveHandle] = new SceneRecord { Name = "", Loaded = true };
        }

        private static bool CheckRegistered(string sceneName)
        {
            if (sceneName != null && s_Builders.ContainsKey(sceneName))
            {
                return true;
            }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        private static void PerformLoad(string sceneName)
        {
            EnsureInitialScene();
            foreach (KeyValuePair<int, SceneRecord> pair in new List<KeyValuePair<int, SceneRecord>>(s_Scenes))
            {
                if (pair.Key == DontDestroyOnLoadHandle || !pair.Value.Loaded)
                {
                    continue;
                }
                World.DestroyScene(pair.Key);
                pair.Value.Loaded = false;
            }

            int handle = s_NextHandle++;
            s_Scenes[handle] = new SceneRecord { Name = sceneName, Loaded = true };
            Scene scene = new Scene(handle);
            s_ActiveHandle = handle;

            s_BuildingHandle = handle;
            try
            {
                s_Builders[sceneName]?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_BuildingHandle = 0;
            }
            // Only sceneLoaded is raised; Unity also raises sceneUnloaded and activeSceneChanged,
            // and this stub declares neither.
            Raise(sceneLoaded, scene, LoadSceneMode.Single);
        }

        private static void Raise(UnityAction<Scene, LoadSceneMode> handlers, Scene scene, LoadSceneMode mode)
        {
            if (handlers == null)
            {
                return;
            }
            foreach (UnityAction<Scene, LoadSceneMode> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(scene, mode);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        #endregion
    }
}
