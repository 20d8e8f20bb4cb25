/*
 * Places the player character in a stage. On start it collects one entry point per way into the
 * stage: trigger areas, the quest gate and the portal of light. It then waits for a selected
 * profile and, if SpawnCharacterOnStart is set, runs Initialize. Initialize makes sure a character
 * is selected and picks the entry point matching the previous stage, or else this object's
 * position. It snaps that point to the ground, then either moves the existing player there or
 * spawns a new one. Each path can play a spawn animation and sends PLAYER_CHARACTER_SPAWNED. A
 * character-change event despawns the character and spawns the new one where the old one stood.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 스테이지 내부 플레이어 캐릭터 생성기
    /// </summary>
    public class PlayerCharacterSpawner : XBehaviour
    {
        /// <summary>
        /// Height above the ground hit point at which the character is placed. Example: a hit at y
        /// = 2 gives a spawn y of 2.78.
        /// </summary>
        private const float GroundOffset = 0.78f;
        /// <summary>
        /// Maximum downward ray length. With no obstacle within 10 units below, the spawn position
        /// is left unsnapped.
        /// </summary>
        private const float RaycastDistance = 10f;

        public CharacterNames CharacterName;
        public bool HideHUDOnSpawn;
        public bool IsSetLifeToHalfOnInit;
        public bool BlockSpawnFromStage;
        public bool SpawnCharacterOnStart;
        public bool UseSpawnAnimation;
        public float DelayTimeForSpawn;
        /// <summary>
        /// Kept in step with PrevStagesStringNoSpawnAnimation. AutoSetting writes the strings from
        /// the enums, and OnValidate converts the strings back into the enums.
        /// </summary>
        public Stage.StageNames[] PrevStagesNoSpawnAnimation;
        public string[] PrevStagesStringNoSpawnAnimation;

        /// <summary>
        /// 선택된 프로필 정보
        /// </summary>
        protected VProfile ProfileInfo
        {
            // Read anew on every access, so it reflects the profile selected at that moment.
            // ProcessInitialize waits for it to become non-null.
            get { return GameApp.GetSelectedProfile(); }
        }

        protected VCharacter CharacterInfo
        {
            get { return ProfileInfo.GetSelectedCharacter(); }
        }

        /// <summary>
        /// One entry per way into the stage. SetupSpawnInfoByMoveType uses the first entry whose
        /// PrevStage matches.
        /// </summary>
        private readonly List<SpawnPointByRun> _spawnPointsByRun = new List<SpawnPointByRun>();
        private TSCharacter _spawnedCharacter;

        private Vector3 _spawnPosition;
        private string _spawnAnimationName;

        public override void AutoSetting()
        {
            if (DataValidator.IsValidArray(PrevStagesNoSpawnAnimation))
            {
                PrevStagesStringNoSpawnAnimation = StringEx.GetStringArray(PrevStagesNoSpawnAnimation);
            }
        }

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref PrevStagesNoSpawnAnimation, PrevStagesStringNoSpawnAnimation);
        }

        public override void AutoNaming()
        {
        }

        protected override void OnStart()
        {
            base.OnStart();

            // When no parent StageSystem is found, SetupSpawnPoints returns early. The entry list
            // then stays empty, and spawning uses this object's own position.
            SetupSpawnPoints(this.FindFirstParentComponent<Stage.StageSystem>());
            StartXCoroutine(ProcessInitialize());
        }

        private IEnumerator ProcessInitialize()
        {
            // Polled once per frame; Initialize cannot run before a profile is selected, because
            // it reads ProfileInfo directly.
            yield return new WaitUntil(() => ProfileInfo != null);

            if (SpawnCharacterOnStart)
            {
                Initialize();
            }
        }

        /// <summary>
        /// 캐릭터 생성 위치 정보를 세팅합니다.
        /// </summary>
        /// <param name="stageSystem">생성 위치를 찾을 스테이지</param>
        public void SetupSpawnPoints(Stage.StageSystem stageSystem)
        {
            if (stageSystem == null)
            {
                return;
            }

            // Clearing first makes repeated calls replace the entry points instead of adding
            // duplicates.
            _spawnPointsByRun.Clear();

            SetupStageTriggerAreas(stageSystem);
            SetupQuestGateSpawnPoints(stageSystem);
            SetupPortalOfLightSpawnPoints(stageSystem);
        }

        private void SetupStageTriggerAreas(Stage.StageSystem stageSystem)
        {
            StageTriggerAreaEvent[] stageTriggerAreaEvents = stageSystem.GetComponentsInChildren<StageTriggerAreaEvent>();
            if (stageTriggerAreaEvents == null)
            {
                return;
            }

            for (int i = 0; i < stageTriggerAreaEvents.Length; i++)
            {
                SpawnPointByRun spawnPointByPrivStage = new SpawnPointByRun();
                spawnPointByPrivStage.SpawnPoint = stageTriggerAreaEvents[i].SpawnPoint;
                // A trigger area without a Milestone is logged, but its entry is still added, with
                // PrevStage left unset.
                if (stageTriggerAreaEvents[i].Milestone != null)
                {
                    spawnPointByPrivStage.PrevStage = stageTriggerAreaEvents[i].Milestone.AnotherStageName;
                }
                else
                {
                    Log.Error("스테이지에 있는 Stage Trigger Area Event에서 Miestone을 찾을 수 없습니다.",
                        stageTriggerAreaEvents[i].GetHierarchyPath());
                }

                _spawnPointsByRun.Add(spawnPointByPrivStage);
            }
        }

        private void SetupQuestGateSpawnPoints(Stage.StageSystem stageSystem)
        {
            QuestGate questGate = stageSystem.GetComponentInChildren<QuestGate>();
            if (questGate == null)
            {
                return;
            }

            SpawnPointByRun spawnPointByPrivStage = new SpawnPointByRun();
            // The quest gate matches arrival from the first stage of the gate's area, and spawns
            // at the gate itself.
            spawnPointByPrivStage.PrevStage = ScriptableDataManager.GetFirstStageInArea(questGate.AreaName);
            spawnPointByPrivStage.SpawnPoint = questGate.transform;
            _spawnPointsByRun.Add(spawnPointByPrivStage);
        }

        private void SetupPortalOfLightSpawnPoints(Stage.StageSystem stageSystem)
        {
            PortalOfLight portalOfLight = stageSystem.GetComponentInChildren<PortalOfLight>();
            if (portalOfLight == null)
            {
                return;
            }

            SpawnPointByRun spawnPointByPrivStage = new SpawnPointByRun();
            spawnPointByPrivStage.PrevStage = portalOfLight.StageDestination;
            spawnPointByPrivStage.SpawnPoint = portalOfLight.TeleportPoint;
            // Only the portal entry names a special animation. PlaySpawnAnimation plays it when
            // the previous stage is the portal's destination.
            spawnPointByPrivStage.SpawnAnimation = "ExitPortalOfLight";
            _spawnPointsByRun.Add(spawnPointByPrivStage);
        }

        private void TryAddDefaultCharacterInfo()
        {
            // With no configured character, MagicSwordman is added and selected only when
            // FindCharacter(CharacterNames.None) returns null. Otherwise the profile's current
            // selection is kept.
            if (CharacterName == CharacterNames.None)
            {
                if (ProfileInfo.FindCharacter(CharacterNames.None) == null)
                {
                    Log.Info(LogTags.CharacterSpawn,
                        "특정 캐릭터가 설정되지 않고 생성된 캐릭터 정보도 없다면 기본 플레이어 캐릭터({0})를 생성합니다.",
                        CharacterNames.MagicSwordman.ToLogString());
                    ProfileInfo.AddAndSelectCharacter(CharacterNames.MagicSwordman);
                }
            }
            else
            {
                // A configured character is selected if the profile allows it. Otherwise it is
                // added to the profile and selected.
                if (ProfileInfo.SelectCharacter(CharacterName) == false)
                {
                    Log.Info(LogTags.CharacterSpawn, "설정된 캐릭터가 선택할 수 없다면 캐릭터를 생성하면서 선택합니다.");
                    ProfileInfo.AddAndSelectCharacter(CharacterName);
                }
            }
        }

        public void Initialize()
        {
            Log.Info(LogTags.CharacterSpawn, "플레이어 캐릭터 스포너를 초기화합니다.");

            // The character must be selected before CharacterInfo is read, and _spawnPosition must
            // be set before either coroutine uses it.
            TryAddDefaultCharacterInfo();
            SetupSpawnData();

            // An existing player is moved and reset instead of a second one being spawned.
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                StartXCoroutine(InitializeCharacter());
            }
            else
            {
                StartXCoroutine(ProcessSpawnCharacter());
            }
        }

        private IEnumerator InitializeCharacter()
        {
            yield return new WaitForEndOfFrame();

            _spawnedCharacter = Singleton<CharacterManager>.Instance.Player;

            Singleton<CharacterManager>.Instance.TeleportPlayer(_spawnPosition);
            Singleton<CharacterManager>.Instance.Player.ChangeConditionState(CharacterConditions.Normal);
            Singleton<CharacterManager>.Instance.Player.MovementState.ChangeState(MovementStates.Idle);
            Singleton<CharacterManager>.Instance.Player.ResetAbilities();
            Singleton<CharacterManager>.Instance.Player.OnBattle();

            PlaySpawnAnimation();

            if (IsSetLifeToHalfOnInit)
            {
                _spawnedCharacter.MyVital.Life.SetCurrentValueByPercentage(0.5f);
            }

            // The argument false marks a reused character, while ProcessSpawnCharacter sends true
            // for a newly spawned one.
            GlobalEvent<bool>.Send(GlobalEventType.PLAYER_CHARACTER_SPAWNED, false);
        }

        /// <summary>
        /// 플레이어 캐릭터를 생성합니다.
        /// </summary>
        private IEnumerator ProcessSpawnCharacter()
        {
            // With no selected character nothing is spawned, no item-for-sale data is cleared and
            // no event is sent.
            if (CharacterInfo != null)
            {
                if (DelayTimeForSpawn > 0)
                {
                    // During the delay the camera follows the spawner, so the view is already at
                    // the spawn point before the character appears.
                    CameraManager.Instance.Controller.CameraFollow.SetFollowTarget(transform);
                    yield return new WaitForSeconds(DelayTimeForSpawn);
                }
                else
                {
                    yield return new WaitForEndOfFrame();
                }

                _spawnedCharacter = ResourcesManager.SpawnPlayerCharacter(CharacterInfo.Name, transform);
                if (_spawnedCharacter != null)
                {
                    // The position is assigned before Initialization runs on the new character.
                    _spawnedCharacter.position = _spawnPosition;
                    _spawnedCharacter.Initialization();

                    // The animation, the life change and the HUD hiding happen two frames after
                    // Initialization.
                    yield return new WaitForEndOfFrame();
                    yield return new WaitForEndOfFrame();

                    PlaySpawnAnimation();

                    if (IsSetLifeToHalfOnInit)
                    {
                        _spawnedCharacter.MyVital.Life.SetCurrentValueByPercentage(0.5f);
                    }

                    if (HideHUDOnSpawn)
                    {
                        UIManager.Instance.HUDCanvasGroupFader.Hide();
                        UIManager.Instance.UnuseHUDCanvasFader = true;
                    }
                }

                // Runs even when SpawnPlayerCharacter returned null, and the spawned event is
                // still sent with true.
                ProfileInfo.Statistics.ClearItemForSale();

                GlobalEvent<bool>.Send(GlobalEventType.PLAYER_CHARACTER_SPAWNED, true);
            }
        }

        /// <summary>
        /// 플레이어 캐릭터를 제거합니다.
        /// </summary>
        public void DespawnCharacter()
        {
            Log.Info(LogTags.CharacterSpawn, "플레이어 캐릭터 스포너에서 생성한 플레이어 캐릭터를 디스폰합니다.");

            if (_spawnedCharacter != null)
            {
                // The despawn event is sent only when there is a character, and before that
                // character is despawned.
                GlobalEvent.Send(GlobalEventType.PLAYER_CHARACTER_DESPAWNED);

                _spawnedCharacter.Despawn();
                _spawnedCharacter = null;
            }
        }

        private void SetupSpawnData()
        {
            // Defaults used when no entry point matches: the spawner's own position and no special
            // animation.
            _spawnPosition = position;
            _spawnAnimationName = string.Empty;

            SetupSpawnInfoByMoveType(ProfileInfo.Stage.MoveType);
            ModifySpawnPositionToGround();
        }

        private void SetupSpawnInfoByMoveType(Stage.StageMoveTypes moveType)
        {
            // Without a previous stage, for example on first entry, the defaults stay in place.
            if (ProfileInfo.Stage.PrevStageName == Stage.StageNames.None)
            {
                return;
            }

            // Only Run and Gate moves use entry points. Any other move type keeps the spawner
            // position, and the first matching entry wins.
            if (moveType == Stage.StageMoveTypes.Run || moveType == Stage.StageMoveTypes.Gate)
            {
                foreach (var item in _spawnPointsByRun)
                {
                    if (item.PrevStage == ProfileInfo.Stage.PrevStageName)
                    {
                        _spawnPosition = item.SpawnPoint.position;
                        _spawnAnimationName = item.SpawnAnimation;
                        return;
                    }
                }
            }
        }

        private void ModifySpawnPositionToGround()
        {
            RaycastHit2D hit = Physics2D.Raycast(_spawnPosition, Vector3.down, RaycastDistance, TSLayers.Mask.Obstacles);
            if (hit)
            {
                // Example: a ray from y = 5 that hits ground at y = 1 places the character at y =
                // 1.78.
                _spawnPosition = (hit.point + Vector2.up * GroundOffset);
            }
        }

        private void PlaySpawnAnimation()
        {
            // The animation is skipped when it is disabled or when the previous stage is in
            // PrevStagesNoSpawnAnimation; this applies to both spawn paths.
            if (UseSpawnAnimation == false)
            {
                return;
            }

            if (DataValidator.IsValidArray(PrevStagesNoSpawnAnimation))
            {
                if (PrevStagesNoSpawnAnimation.Contains(ProfileInfo.Stage.PrevStageName))
                {
                    return;
                }
            }

            // An empty name, meaning no entry point or one without a special animation, falls back
            // to the character's default spawn animation.
            if (string.IsNullOrEmpty(_spawnAnimationName))
            {
                _spawnedCharacter.PlaySpawnAnimation();
            }
            else
            {
                _spawnedCharacter.PlaySpecialSpawnAnimation(_spawnAnimationName);
            }
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // Paired with the Unregister call in UnregisterGlobalEvent, so the handler is removed
            // when events are unregistered.
            GlobalEvent<CharacterNames>.Register(
                GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED, OnPlayerCharacterChanged);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<CharacterNames>.Unregister(
                GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED, OnPlayerCharacterChanged);
        }

        private void OnPlayerCharacterChanged(CharacterNames characterName)
        {
            if (_spawnedCharacter != null)
            {
                // Only a different character triggers a respawn, and it appears at the old
                // character's current position.
                if (_spawnedCharacter.Name != characterName)
                {
                    _spawnPosition = _spawnedCharacter.position;
                    DespawnCharacter();
                    // SetupSpawnData is not run again, so the new position is neither snapped to
                    // the ground nor replaced by an entry point. CharacterInfo reads the newly
                    // selected character.
                    StartXCoroutine(ProcessSpawnCharacter());
                }
            }
        }
    }
}
