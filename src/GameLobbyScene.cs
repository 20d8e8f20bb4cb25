/*
 * Lobby scene whose lifecycle hooks only log and which listens for the global change-main-scene
 * event while registered. When that event arrives, it resets the selected profile's stage and
 * flags the stage manager that play starts from the lobby. It then moves to GameMain through the
 * GameLoading scene if the change is allowed.
 */
using BeldeRen;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix
{
    public class GameLobbyScene : XScene
    {
        protected override void OnCreateScene()
        {
            Log.MethodName();
        }

        protected override void OnEnterScene()
        {
            Log.MethodName();
        }

        protected override void OnExitScene()
        {
            Log.MethodName();
        }

        protected override void OnDestroyScene()
        {
            Log.MethodName();
        }

        /// <summary>
        /// Base registration runs first, and the unregister override mirrors this pair so the same
        /// handler is removed.
        /// </summary>
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent.Register(GlobalEventType.CHANGE_GAME_MAIN_SCENE, OnChangeGameMainScene);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent.Unregister(GlobalEventType.CHANGE_GAME_MAIN_SCENE, OnChangeGameMainScene);
        }

        private void OnChangeGameMainScene()
        {
            // With no selected profile the stage reset is skipped, but the lobby flag below is
            // still set.
            var profile = GameApp.GetSelectedProfile();
            profile?.Stage.Initialize(false);

            // Set before the scene check, so it stays true even when DetermineChangeScene refuses
            // the change.
            StageManager.Instance.IsLobbyStart = true;

            if (DetermineChangeScene("GameMain"))
            {
                ChangeScene("GameMain", "GameLoading");
            }
        }
    }
}
