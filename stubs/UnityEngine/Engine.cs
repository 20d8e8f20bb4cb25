// Stand-in frame driver (not a Unity API): runs the engine's frames for the start program and the tests.
// One Frame, in order: Time advanced; Input rolls its key state; FrameStarted; pending scene loads; Start for
// every live behaviour not yet started; fixed steps while the fixed clock is behind (FixedUpdate,
// Physics2D.Simulate(Time.fixedDeltaTime), WaitForFixedUpdate coroutines); Update; coroutines (null,
// WaitForSeconds, WaitUntil ...); await continuations (UnitySynchronizationContext); AfterUpdate; LateUpdate;
// OnGUI; WaitForEndOfFrame coroutines; deferred Destroy; FrameEnded; then, if Application.Quit was called during
// the frame, the quit messages.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static bool s_InFrame;

        public static event Action FrameStarted;
        public static event Action AfterUpdate;
        public static event Action FrameEnded;

        public static bool QuitRequested { get; internal set; }

        internal static bool InFrame => s_InFrame;

        public static void Frame(float deltaTime = 1f / 60f)
        {
            if (s_InFrame)
            {
                throw new InvalidOperationException("Engine.Frame was called from inside a frame.");
            }
            s_InFrame = true;
            try
            {
                UnitySynchronizationContext.Install();
                Time.BeginFrame(deltaTime);
                Input.RollFrame();
                Raise(FrameStarted);
                SceneManager.ProcessPendingLoads();
                World.RunStartPhase();
                while (Time.BeginFixedStep())
                {
                    try
                    {
                        World.RunPhase(m => m.FixedUpdate);
                        Physics2D.Simulate(Time.fixedDeltaTime);
                        Coroutines.ResumeAfterFixedUpdate();
                    }
                    finally
                    {
                        Time.EndFixedStep();
                    }
                }
                World.RunPhase(m => m.Update);
                Coroutines.ResumeAfterUpdate();
                UnitySynchronizationContext.ExecuteTasks(deltaTime);
                Raise(AfterUpdate);
                World.RunPhase(m => m.LateUpdate);
                World.RunPhase(m => m.OnGUI);
                Coroutines.ResumeEndOfFrame();
                World.ProcessPendingDestroys();
                Raise(FrameEnded);
            }
            finally
            {
                s_InFrame = false;
            }
            Application.ProcessQuit();
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        public static void RunFor(float seconds, float deltaTime = 1f / 60f)
        {
            int count = (int)Math.Ceiling(seconds / deltaTime - 1e-6);
            Frames(count, deltaTime);
        }

        // Destroys every object (DontDestroyOnLoad ones too) and resets time, input, scenes and the loaded-asset
        // cache. Registered scene builders stay.
        public static void Reset()
        {
            if (s_InFrame)
            {
                throw new InvalidOperationException("Engine.Reset was called from inside a frame.");
            }
            World.DestroyAll();
            Coroutines.Reset();
            UnitySynchronizationContext.Reset();
            Time.Reset();
            Input.ResetState();
            GUI.ResetState();
            SceneManager.ResetState();
            Resources.ClearCache();
            Application.ResetState();
            Rewired.ReInput.ResetState();
            DG.Tweening.DOTween.Clear();
            QuitRequested = false;
        }

        public static void RegisterScene(string sceneName, Action build)
        {
            SceneManager.Register(sceneName, build);
        }

        /// <summary> Makes Resources.Load of the path give this object, as a prefab asset would. </summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Resources.AddPrefab(path, prefab);
        }

        internal static void Raise(Action handlers)
        {
            if (handlers == null)
            {
                return;
            }
            foreach (Action handler in handlers.GetInvocationList())
            {
                try
                {
                    handler();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
