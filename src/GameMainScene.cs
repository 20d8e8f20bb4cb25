using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// 게임의 Main이 될 씬입니다.
    /// The play scene. On entering it spawns the stage the selected profile is at (the stage
    /// prefab is named after the StageNames member) and hands it to the GameManager. Moving to
    /// another stage reloads the scene; moving to the title saves and leaves for the title scene;
    /// the player's death ends the run.
    /// </summary>
    public class GameMainScene : XScene
    {
        protected override void OnCreateScene()
        {
            Log.MethodName();
        }

        protected override void OnEnterScene()
        {
            Log.MethodName();

            // The relic pool that every relic pick draws from; it is rebuilt only when empty.
            Singleton<RelicCollectionManager>.Instance.RegisterAllCandidates();
            SpawnStage();
        }

        protected override void OnExitScene()
        {
            Log.MethodName();
        }

        protected override void OnDestroyScene()
        {
            Log.MethodName();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
            GlobalEvent.Register(GlobalEventType.MOVE_TO_TITLE, OnMoveToTitle);
            GlobalEvent.Register(GlobalEventType.PLAYER_CHARACTER_DEATH, OnPlayerCharacterDeath);
        }

        /// <summary>
        /// Each Register in RegisterGlobalEvent has its Unregister here, so keep the pairs matched.
        /// </summary>
        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
            GlobalEvent.Unregister(GlobalEventType.MOVE_TO_TITLE, OnMoveToTitle);
            GlobalEvent.Unregister(GlobalEventType.PLAYER_CHARACTER_DEATH, OnPlayerCharacterDeath);
        }

        /// <summary>
        /// Without a selected profile, or when the stage prefab cannot be spawned, the scene stays
        /// empty and the GameManager keeps no stage.
        /// </summary>
        private void SpawnStage()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile == null)
            {
                Log.Error("[GameMainScene] 선택된 프로필이 없어 스테이지를 생성할 수 없습니다.");
                return;
            }

            StageNames stageName = profile.Stage.CurrentStageName;
            StageSystem stageSystem = ResourcesManager.SpawnPrefab<StageSystem>(stageName.ToString(), transform);
            if (stageSystem == null)
            {
                Log.Error("[GameMainScene] 스테이지({0})를 생성할 수 없습니다.", stageName);
                return;
            }

            GameManager gameManager = GameApp.Instance.gameManager;
            if (gameManager != null)
            {
                gameManager.SetStage(stageSystem);
            }
        }

        /// <summary>
        /// The profile already points at the next stage; reloading the scene spawns it.
        /// </summary>
        private void OnMoveToStage()
        {
            if (DetermineChangeScene("GameMain"))
            {
                ChangeScene("GameMain", "GameLoading");
            }
        }

        /// <summary>
        /// The player's death is counted and ends the run: the profile's in-game data is cleared,
        /// which rebuilds the route from the resurrection map, and the death popup (which cannot
        /// be closed) shows; when it is done it sends MOVE_TO_STAGE, which reloads the scene into
        /// that map.
        /// </summary>
        private void OnPlayerCharacterDeath()
        {
            GameApp.GetSelectedProfile().Statistics.AddDeathCount();
            GameApp.Instance.data.ClearIngameData();
            XStaticBehaiour<UIManager>.Instance.PopupManager.SpawnUnclosablePopup(UIPopupNames.Death);
        }

        /// <summary>
        /// Pause and the demo exit send this. The save is written before leaving, so the
        /// title shows the profile as it is now.
        /// </summary>
        private void OnMoveToTitle()
        {
            if (DetermineChangeScene("GameTitle"))
            {
                GameApp.Instance.SaveGameData();
                ChangeScene("GameTitle", "GameLoading");
            }
        }
    }
}
