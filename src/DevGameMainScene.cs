/*
 * On entering the scene, it makes sure a profile is selected, registers relic candidates, hands
 * the scene's StageSystem to the game manager, and initializes each active InteractionObject, in
 * that order. While its events are registered, a player-spawn event resets the selected
 * character's current vital values. A move-to-stage event reloads this same scene through the
 * loading scene. The other lifecycle overrides only log their method name.
 */
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 게임의 Main이 될 씬입니다.
    /// </summary>
    public class DevGameMainScene : XScene
    {
        /// <summary>
        /// Refilled on every scene entry by InitializeInteractionObjects. It holds only the objects
        /// that were active when FindObjectsOfType ran.
        /// </summary>
        private InteractionObject[] _interactionObjects;

        protected override void OnCreateScene()
        {
            Log.MethodName();
        }

        protected override void OnEnterScene()
        {
            Log.MethodName();

            // Profile creation runs first, so when no profile existed, the relic registration and
            // stage setup below already run with the newly created and selected profile.
            AutoCreateSlot();
            Singleton<RelicCollectionManager>.Instance.RegisterAllCandidates();
            AutoSetStage();
            InitializeInteractionObjects();
        }

        protected override void OnExitScene()
        {
            Log.MethodName();
        }

        protected override void OnDestroyScene()
        {
            Log.MethodName();
        }

        private void InitializeInteractionObjects()
        {
            _interactionObjects = FindObjectsOfType<InteractionObject>();
            if (_interactionObjects.IsValid())
            {
                for (int i = 0; i < _interactionObjects.Length; i++)
                {
                    // Each object found gets Initialization once per scene entry. The loop runs
                    // only when IsValid approves the array.
                    _interactionObjects[i].Initialization();
                }
            }
        }

        protected override void RegisterGlobalEvent()
        {
            // The base registrations are kept by calling base first; this scene's two handlers are
            // added on top.
            base.RegisterGlobalEvent();

            // 캐릭터 생성 시점
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);

            GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            // Unregistering passes the same method groups that were registered, so the same
            // handlers are detached.
            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        /// <summary> 시작 스테이지로 이동, 만일 현재 스테이지라면 이동을 하지 않습니다. </summary>
        private void OnMoveToStage()
        {
            // ChangeScene runs only when DetermineChangeScene approves the target. The second
            // argument names the scene passed along with it.
            if (DetermineChangeScene("DevGameMain"))
            {
                ChangeScene("DevGameMain", "GameLoading");
            }
        }

        private void OnPlayerCharacterSpawned(bool isCreatePlayer)
        {
            // The bool argument is ignored, so every spawn event resets the vitals. The
            // null-conditional skips the reset when no character is selected.
            Data.VCharacter playerCharacter = GameApp.GetSelectedCharacter();
            playerCharacter?.Stat.ResetCurrentVitalValue();
        }

        private void AutoCreateSlot()
        {
            var profile = GameApp.GetSelectedProfile();
            // An existing selection is left untouched. Only when none is selected are profile 0
            // created and the first profile selected.
            if (profile == null)
            {
                GameApp.Instance.data.CreateProfile(0);
                GameApp.Instance.data.SelectFirstProfile();
            }
        }

        private void AutoSetStage()
        {
            // GetComponentInChildren also checks this object itself. When no StageSystem is found,
            // the game manager's stage is not changed.
            Stage.StageSystem currStageSystem = GetComponentInChildren<Stage.StageSystem>();
            if (currStageSystem != null)
            {
                GameApp.Instance.gameManager.SetStage(currStageSystem);
            }
        }
    }
}
