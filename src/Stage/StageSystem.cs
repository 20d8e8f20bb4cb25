using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace ObmeRix.Stage
{
/// <summary>
/// Drives one pooled stage. OnStart gathers the child components once, and each OnSpawn from
/// LeanPool restarts WaitChangeScene, which spawns the player, sets up by saved progress and starts
/// the music.
/// </summary>
public class StageSystem : BeldeRen.XBehaviour, Lean.Pool.IPoolable
{
// Stage의 이름 열거형입니다.
public StageNames Name;

// Stage의 이름 문자열입니다.
public string NameString;

// Stage의 설명입니다.
public string Description;

// 강제 등록 완료 이벤트를 사용할지 여부입니다.
public bool UseForceRegisterCompleteEvent;

// 완료 지연 시간입니다.
public float CompelteDelayTime;

// Stage의 경계 도형 2D 충돌체입니다.
public Collider2D BoundingShape2D;

// Stage의 배경 음악 클립입니다.
public AudioClip BGMClip;

// Stage의 환경 음악 클립입니다.
public AudioClip AmbienceClip;

// 캐릭터의 LeanPool을 담은 GameObject입니다.
public GameObject CharacterLeanPool;

// 플레이어 캐릭터 스포너 컴포넌트
private PlayerCharacterSpawner _playerSpawner;

// 몬스터 캐릭터 스포너 컴포넌트
private Deck<CharacterSpawner> _monsterSpawners;

// 캐릭터 스포너를 위한 패트롤 영역 컴포넌트
private PatrolAreaOfCharacterSpawner[] _patrolAreas;

// 다음 마일스톤 컴포넌트
private Milestone _nextMilestone;

// 인터랙션 오브젝트 배열
private InteractionObject[] _interactionObjects;

// NPC 배열
private NPC[] _NPCs;

// 몬스터 웨이브 배열
private MonsterWave[] _waves;

// 보상 상자 배열
private BaseBox[] _boxes;

// 보상 상자 그룹 컴포넌트
private RewardBoxGroup _rewardBoxGroup;

// 포탈 스포너 컴포넌트
private PortalSpawner _portalSpawner;

// 스폰된 캐릭터 수
private int _spawnedCharacterCount;

/// <summary>
/// Read fresh on every access and may be null until a profile is selected, which is why
/// WaitChangeScene waits on it before anything uses it.
/// </summary>
protected VProfile ProfileInfo => GameApp.GetSelectedProfile();

// 선택된 캐릭터 정보
public VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

// Stage의 에셋
private StageAsset StageAsset => ScriptableDataManager.FindStage(Name);

// Stage의 구역 이름
public AreaNames AreaName
{
    get
    {
        // StageAsset is looked up by Name on each access; with no valid asset the area is None,
        // and RewardBoxGroup.Initialize receives that None.
        if (DataValidator.IsValid(StageAsset))
        {
            return StageAsset.Data.Area;
        }

        return AreaNames.None;
    }
}

/// <summary>
/// 자동으로 컴포넌트를 가져옵니다.
/// </summary>
public override void AutoGetComponents()
{
    // 경계 도형 2D 충돌체를 'Camera/Bounding Shape 2D' 경로로 찾습니다.
    BoundingShape2D = this.FindComponent<Collider2D>("#Camera/Bounding Shape 2D");

    // 자식 컴포넌트 중 경계 컴포넌트를 모두 찾습니다.
    Boundary[] boundaries = GetComponentsInChildren<Boundary>();
    // Only counts and logs. Left and Right count as horizontal, Up and Down as vertical, and any
    // other direction counts toward neither.
    if (DataValidator.IsValid(boundaries))
    {
        int horizontalCount = 0; // 수평 경계 개수
        int verticalCount = 0;// 수직 경계 개수
        for (int i = 0; i < boundaries.Length; i++)
        {
            // 경계의 방향에 따라 horizontalCount와 verticalCount를 증가시킵니다.
            if (boundaries[i].Direction == Directions.Left)
            {
                horizontalCount++;
            }
            else if (boundaries[i].Direction == Directions.Right)
            {
                horizontalCount++;
            }

            if (boundaries[i].Direction == Directions.Up)
            {
                verticalCount++;
            }
            else if (boundaries[i].Direction == Directions.Down)
            {
                verticalCount++;
            }
        }
        // 로그에 설정된 경계 개수를 출력합니다.
        Log.Info($"{Name.ToLogString()} is set boundaries. horizontal count: {horizontalCount}, vertical count: {verticalCount}");
    }
    else
    {
        // 경계가 설정되지 않았다는 오류 로그를 출력합니다.
        Log.Error($"{Name.ToLogString()} is not set boundaries.");
    }
}

/// <summary>
/// 자동으로 설정합니다.
/// </summary>
public override void AutoSetting()
{
    // Stage의 이름이 None이 아닌 경우
    if (Name != StageNames.None)
    {
        // Stage의 이름을 NameString에 저장합니다.
        NameString = Name.ToString();
    }

    // 플레이어 스포너가 존재하는 경우
    if (_playerSpawner != null)
    {
        // Stage의 위치를 플레이어 스포너의 위치의 반대로 설정합니다.
        transform.localPosition = -_playerSpawner.localPosition;
    }

    // 빈 타일 베이스를 삭제합니다.
    DeleteEmptyTileBases();
}

/// <summary>
/// 빈 타일 베이스를 삭제합니다.
/// </summary>
private void DeleteEmptyTileBases()
{
    // Only cells whose collider type is Sprite are checked. Empty cells are skipped, and a tile
    // whose TileBase has a negative instance ID is cleared.
    int deleteCount = 0; // 삭제된 타일 개수를 나타내는 변수

    // 자식 컴포넌트에서 모든 Tilemap을 가져옵니다.
    Tilemap[] tilemaps = GetComponentsInChildren<Tilemap>();
    if (DataValidator.IsValid(tilemaps))
    {
        // 각 Tilemap을 반복합니다.
        foreach (var map in tilemaps)
        {
            // Tilemap의 셀 경계를 가져옵니다.
            BoundsInt bounds = map.cellBounds;

            // Tilemap의 모든 위치를 반복합니다.
            foreach (var position in bounds.allPositionsWithin)
            {
                // 위치의 충돌체 타입이 스프라이트인지 확인합니다.
                if (map.GetColliderType(position) == UnityEngine.Tilemaps.Tile.ColliderType.Sprite)
                {
                    // 해당 위치의 타일을 가져옵니다.
                    TileBase tileBase = map.GetTile(position);

                    // 타일이 null인 경우 스킵합니다.
                    if (tileBase == null)
                    {
                        continue;
                    }

                    // 타일의 인스턴스 ID가 음수인 경우
                    if (tileBase.GetInstanceID() < 0)
                    {
                        // 해당 위치의 타일을 null로 설정하여 삭제합니다.
                        map.SetTile(position, null);
                        // Counted over all child tilemaps together, so the log reports one total
                        // per stage.
                        deleteCount++;
                    }
                }
            }
        }

        // 로그에 삭제된 타일 개수를 출력합니다.
        Log.Info($"빈 타일 베이스를 삭제합니다. 삭제 개수:({deleteCount})");
    }
}

// 자동으로 이름을 지정합니다.
public override void AutoNaming() { }

// 수치 보정
private void OnValidate()
{
    // 대상 문자열(NameString)을 Enum값(StageNames)으로 변환합니다.
    TSEnumEx.ConvertTo(ref Name, NameString, false);
}

/// <summary>
/// 주어진 NPC 이름으로 NPC를 찾습니다.
/// </summary>
/// <param name="npcName">찾을 NPC의 이름</param>
/// <returns>찾은 NPC. 찾지 못했다면 null.</returns>
public NPC FindNPC(NPCNames npcName)
{
    // NPC 배열이 유효한 경우
    if (DataValidator.IsValidArray(_NPCs))
    {
        // NPC 배열에서 주어진 이름과 일치하는 첫 번째 NPC를 반환합니다.
        return _NPCs.FirstOrDefault(x => x.NPCName == npcName);
    }
    else
    {
        // NPC 배열이 유효하지 않으면 null을 반환합니다.
        return null;
    }
}

/// <summary>
/// 시작 시 호출되는 메서드입니다.
/// </summary>
protected override void OnStart()
{
    // 부모 클래스의 OnStart 메서드를 호출합니다.
    base.OnStart();

    // 하위 객체 중 PlayerCharacterSpawner 컴포넌트를 찾습니다.
    _playerSpawner = GetComponentInChildren<PlayerCharacterSpawner>();

    // 하위 객체 중 CharacterSpawner 컴포넌트들을 찾습니다.
    _monsterSpawners = new Deck<CharacterSpawner>();
    // The deck starts in hierarchy order. GiveSpawnersIndex numbers it before
    // ProcessSpawnMonsterCharacters shuffles it, so indexes follow the hierarchy, not the spawn
    // order.
    _monsterSpawners.AddRange(GetComponentsInChildren<CharacterSpawner>());

    // 하위 객체 중 PatrolAreaOfCharacterSpawner 컴포넌트들을 찾습니다.
    _patrolAreas = GetComponentsInChildren<PatrolAreaOfCharacterSpawner>();

    // 하위 객체 중 InteractionObject 컴포넌트들을 찾습니다.
    InteractionObject[] interactionObjects = GetComponentsInChildren<InteractionObject>();
    // Milestone, boxes and NPCs are only searched when at least one InteractionObject exists.
    // Otherwise they stay null, and the index, initialize and unlock steps do nothing.
    if (DataValidator.IsValid(interactionObjects))
    {
        // 하위 객체 중 Milestone, BaseBox, NPC 컴포넌트들을 찾습니다.
        _nextMilestone = GetComponentInChildren<Milestone>();
        _boxes = GetComponentsInChildren<BaseBox>();
        _NPCs = GetComponentsInChildren<NPC>();

        // NPC 컴포넌트가 유효한 경우
        if (DataValidator.IsValid(_NPCs))
        {
            // NPC를 제외한 인터랙션 오브젝트의 배열 크기 설정
            _interactionObjects = new InteractionObject[interactionObjects.Length - _NPCs.Length];
        }
        else
        {
            // 인터랙션 오브젝트의 배열 크기 설정
            _interactionObjects = new InteractionObject[interactionObjects.Length];
        }

        // 인터랙션 오브젝트와 NPC를 분류하여 _interactionObjects 배열에 저장
        int index = 0;
        // The array size assumes every NPC found also appears in interactionObjects. For example,
        // 5 interaction objects with 2 NPCs gives 3 slots, filled in hierarchy order.
        for (int i = 0; i < interactionObjects.Length; i++)
        {
            if (interactionObjects[i] is not NPC)
            {
                _interactionObjects[index] = interactionObjects[i];
                index++;
            }
        }
    }

    // 하위 객체 중 RewardBoxGroup 컴포넌트를 찾습니다.
    _rewardBoxGroup = GetComponentInChildren<RewardBoxGroup>();

    // 하위 객체 중 PortalSpawner 컴포넌트를 찾습니다.
    _portalSpawner = GetComponentInChildren<PortalSpawner>();

    // 하위 객체 중 MonsterWave 컴포넌트들을 찾습니다.
    _waves = GetComponentsInChildren<MonsterWave>();
}

/// <summary>
/// 스폰될 때 호출되는 메서드입니다.
/// </summary>
public void OnSpawn()
{
    // 카메라 매니저에 Stage의 경계 도형 2D 충돌체를 설정합니다.
    XStaticBehaiour<CameraManager>.Instance.SetStageBoundingShape2D(BoundingShape2D);

    // 캐릭터 매니저가 일시 정지 상태인 경우 재개합니다.
    if (Singleton<CharacterManager>.Instance.IsPause)
    {
        // Resumes a pause left over from the previous stage so characters act in this one.
        Singleton<CharacterManager>.Instance.Unpause();
    }

    // 캐릭터의 LeanPool이 유효한 경우 인스턴스화합니다.
    if (CharacterLeanPool != null)
    {
        ResourcesManager.Instantiate(CharacterLeanPool, transform, false);
    }

    // WaitChangeScene 코루틴을 시작합니다.
    StartXCoroutine(WaitChangeScene());
}

/// <summary>
/// 디스폰될 때 호출되는 메서드입니다.
/// </summary>
public void OnDespawn() { }

/// <summary>
/// 장면 전환을 기다리는 코루틴입니다.
/// </summary>
private IEnumerator WaitChangeScene()
{
    // 보상 상자에 인덱스를 부여합니다.
    GiveBoxesIndex();

    // 스포너에 인덱스를 부여합니다.
    GiveSpawnersIndex();

    // 프로필 정보가 null이 아닐 때까지 대기합니다.
    yield return new WaitUntil(() => ProfileInfo != null);

    // 플레이어 캐릭터를 스폰합니다.
    SpawnPlayerCharacters();

    // 상호작용 오브젝트를 초기화합니다.
    InitializeInteractionObject();

    // 보상 박스 그룹을 초기화합니다.
    InitializeRewardBoxGroup();

    // 플레이어 캐릭터가 null이 아닐 때까지 대기합니다.
    yield return new WaitUntil(() => Singleton<CharacterManager>.Instance.Player != null);

    // 충돌체를 표시합니다.
    ShowCollisions();

    // 구역 알림을 스폰합니다.
    SpawnAreaNotice();

    // 진행상황에 따른 설정을 합니다.
    SetupAsProgress();

    // 배경 음악을 재생합니다.
    PlayBGM();

    // 환경 음악을 재생합니다.
    PlayAmbience();

    // "STAGE_SPAWNED" 이벤트 메시지를 보냅니다.
    GlobalEvent<StageNames>.Send(GlobalEventType.STAGE_SPAWNED, Name);
}

/// <summary>
/// 진행 상황에 따라 설정합니다.
/// </summary>
private void SetupAsProgress()
{
    // Stage의 타입에 따라 다르게 설정합니다.
    switch (StageAsset.Data.Type)
    {
        // Rewarded is tested before Completed. Only a stage without either flag spawns monsters
        // and activates waves.
        case MapTypes.IngameBattle: // 인게임 전투 스테이지
            // 보상을 받은 상태인 경우
            if (ProfileInfo.Stage.CheckProgress(StageProgress.Rewarded))
            {
                // 보상 상자를 생성하고, 다음 마일스톤을 활성화하며, 포탈 오브젝트를 강제로 생성하고, 몬스터 웨이브를 비활성화합니다.
                SpawnRewardBoxes(true);
                // The reward was already taken, so the milestone opens at once instead of waiting
                // for the boxes' callback.
                UnlockNextMilestone();
                // ForceComplete is used instead of OnCompleteStage because the clear happened in
                // an earlier session.
                ForceSpawnPortalObject();
                DeactivateWaves();
            }
            // 완료된 상태인 경우
            else if (ProfileInfo.Stage.CheckProgress(StageProgress.Completed))
            {
                // 보상 상자를 생성하고, 포탈 오브젝트를 강제로 생성하고, 몬스터 웨이브를 비활성화합니다.
                SpawnRewardBoxes(false);
                ForceSpawnPortalObject();
                DeactivateWaves();
            }
            else
            {
                // 몬스터 캐릭터를 스폰하고, 강제로 완료 이벤트를 등록하며, 몬스터 웨이브를 활성화합니다.
                StartSpawnMonsterCharacters();
                // Does nothing unless UseForceRegisterCompleteEvent is set. It is separate from
                // the count-based completion in OnDespawnMonster.
                ForceRegisterCompleteEvent();
                ActivateWaves();
            }
            break;

        // Boss stages spawn no monsters and activate no waves here. They complete only through
        // custom-spawn spawners registered by ForceRegisterCompleteEvent. Other map types get no
        // setup at all.
        case MapTypes.IngameBoss: // 보스 전투 스테이지
            // 강제로 완료 이벤트를 등록합니다.
            ForceRegisterCompleteEvent();
            break;
    }
}

/// <summary>
/// 지역 알림을 스폰합니다.
/// </summary>
private void SpawnAreaNotice()
{
    // 이름에 해당하는 텍스트를 가져옵니다.
    string text = StringGetter.GetString(Name);

    // 텍스트가 비어있지 않은 경우
    if (!string.IsNullOrEmpty(text))
    {
        // 텍스트를 출력합니다.
        ResourcesManager.SpawnAreaNotice(text);
    }
    else
    {
        // 프로필 정보가 유효한 경우
        if (ProfileInfo != null)
        {
            // 프로필에 해당하는 시작 지점의 StageNames 을 찾습니다.
            StageNames startStage = ProfileInfo.Stage.FindStageName(0);

            // 찾은 스테이지 이름과 현재 스테이지 이름이 일치하는 경우
            if (Name == startStage)
            {
                // 해당하는 StageAsset을 찾습니다.
                StageAsset stageAsset = ScriptableDataManager.FindStage(Name);

                // StageAsset이 null이 아닌 경우
                if (stageAsset != null)
                {
                    // 해당하는 지역 이름에 해당하는 텍스트를 가져옵니다.
                    text = StringGetter.GetString(stageAsset.Data.Area);

                    // 텍스트를 출력합니다.
                    ResourcesManager.SpawnAreaNotice(text);
                }
            }
        }
    }
}

/// <summary>
/// BGM(배경 음악)을 재생합니다.
/// </summary>
private void PlayBGM()
{
    // Stage의 BGM 클립이 null이 아닌 경우
    if (BGMClip != null)
    {
        // 만약 BGMAudioObject가 null인 경우
        if (AudioManager.Instance.BGMAudioObject == null)
        {
            // BGMClip을 재생합니다.
            AudioManager.Instance.PlayBGM(BGMClip);
        }
        else
        {
            // BGMClip을 변경할 수 있는 경우
            if (AudioManager.Instance.TryChangeBGMClip(BGMClip))
            {
                // BGMClip을 변경하기 시작합니다.
                AudioManager.Instance.StartChangeBGM(BGMClip);
            }
        }
    }
    else
    {
        // BGMAudioObject가 null이 아닌 경우
        if (AudioManager.Instance.BGMAudioObject != null)
        {
            // BGM을 중지합니다.
            AudioManager.Instance.StopBGM();
        }
    }
}

/// <summary>
/// 주변 소리를 재생합니다.
/// </summary>
private void PlayAmbience()
{
    // Stage의 주변 소리 이펙트가 null이 아닌 경우
    if (AmbienceClip != null)
    {
        // 만약 AmbienceAudioObject가 null인 경우
        if (AudioManager.Instance.AmbienceAudioObject == null)
        {
            // 주변 소리 이펙트를 재생합니다.
            AudioManager.Instance.PlayAmbience(AmbienceClip);
        }
        else
        {
            // 주변 소리 이펙트를 변경할 수 있는 경우
            if (AudioManager.Instance.TryChangeAmbienceClip(AmbienceClip))
            {
                // 주변 소리 이펙트 클립을 변경합니다.
                AudioManager.Instance.ChangeAmbienceClip(AmbienceClip);
            }
        }
    }
    else
    {
        // AmbienceAudioObject가 null이 아닌 경우
        if (AudioManager.Instance.AmbienceAudioObject != null)
        {
            // 주변 소리 이펙트를 중지합니다.
            AudioManager.Instance.StopAmbience();
        }
    }
}

/// <summary>
/// 충돌체를 표시합니다.
/// </summary>
private void ShowCollisions()
{
    // A saved preference that sets the camera culling mask to every layer, so collision layers
    // become visible.
    if (GamePrefs.GetBool(GamePrefTypes.VISIBLE_CAMERA_COLLISION_CULLING_MASK))
    {
        XStaticBehaiour<CameraManager>.Instance.Controller.SetCullimgMaskToEverything();
    }
}

/// <summary>
/// 상호작용 오브젝트를 초기화합니다.
/// </summary>
private void InitializeInteractionObject()
{
    // 등록된 npc이 있으면 초기화합니다.
    if (_NPCs != null)
    {
        for (int i = 0; i < _NPCs.Length; i++)
        {
            _NPCs[i].Initialization();
        }
    }

    // 등록된 상호작용 오브젝트가 있으면 초기화합니다.
    if (_interactionObjects != null)
    {
        for (int i = 0; i < _interactionObjects.Length; i++)
        {
            _interactionObjects[i].Initialization();
        }
    }
}

/// <summary>
/// 보상 상자에 인덱스를 부여합니다.
/// </summary>
private void GiveBoxesIndex()
{
    if (_boxes != null)
    {
        for (int i = 0; i < _boxes.Length; i++)
        {
            // Indexes are 1-based in hierarchy order; three boxes get 1, 2 and 3.
            _boxes[i].Index = i + 1;
        }
    }
}

/// <summary>
/// 몬스터 스포너들에 인덱스를 부여하는 메서드입니다.
/// </summary>
private void GiveSpawnersIndex()
{
    // 몬스터 스포너들이 존재하는지 확인합니다.
    if (_monsterSpawners != null)
    {
        // 각 몬스터 스포너에 인덱스를 부여합니다.
        for (int i = 0; i < _monsterSpawners.Count; i++)
        {
            // 몬스터 스포너의 인덱스 속성을 설정합니다.
            _monsterSpawners.Get(i).Index = i + 1;
        }
    }
}

/// <summary>
/// 플레이어 캐릭터를 스폰합니다.
/// </summary>
private void SpawnPlayerCharacters()
{
    // 플레이어 스포너가 null이 아닌 경우
    if (_playerSpawner != null)
    {
        // 스테이지에 의한 스폰이 차단된 경우
        if (_playerSpawner.BlockSpawnFromStage == true)
        {
            // 플레이어 캐릭터가 스폰될 때까지 대기합니다.
            StartXCoroutine(ProcessWaitSpawnedCharacter());
        }
        else
        {
            // 플레이어 스포너를 초기화합니다.
            _playerSpawner.Initialize();

            // 필요한 경우 로드 시 플레이어 파괴를 수행합니다.
            Singleton<CharacterManager>.Instance.DoDestroyPlayerOnLoad();
        }
    }
}

/// <summary>
/// 스폰된 캐릭터를 기다리는 코루틴 메서드입니다.
/// </summary>
private IEnumerator ProcessWaitSpawnedCharacter()
{
    // 플레이어 캐릭터가 null인 동안 반복합니다.
    while (Singleton<CharacterManager>.Instance.Player == null)
    {
        // 프레임 종료까지 대기합니다.
        yield return new WaitForEndOfFrame();
    }

    // 필요한 경우 로드 시 플레이어 파괴를 수행합니다.
    Singleton<CharacterManager>.Instance.DoDestroyPlayerOnLoad();
}

/// <summary>
/// 강제로 완료 이벤트를 등록하는 메서드입니다.
/// </summary>
private void ForceRegisterCompleteEvent()
{
    // 완료 이벤트를 강제로 등록하는 옵션이 활성화되어 있는 경우
    if (UseForceRegisterCompleteEvent)
    {
        // 모든 몬스터 스포너를 순회하면서
        for (int i = 0; i < _monsterSpawners.Count; i++)
        {
            // 몬스터 스포너가 커스텀 스폰인 경우에만 완료 이벤트를 등록합니다.
            CharacterSpawner spawner = _monsterSpawners.Get(i);
            if (spawner.CustomSpawn == true)
            {
                spawner.RegisterDeathCallback(CompleteStage);
            }
        }
    }
}

/// <summary>
/// 몬스터 캐릭터 스폰을 시작합니다.
/// </summary>
private void StartSpawnMonsterCharacters()
{
    // 몬스터 스포너가 null이 아닌 경우에만 스폰을 시작합니다.
    if (_monsterSpawners != null)
    {
        // 몬스터 캐릭터 스폰 프로세스를 비동기로 시작합니다.
        StartXCoroutine(ProcessSpawnMonsterCharacters());
    }
}

/// <summary>
/// 몬스터 캐릭터를 스폰하는 프로세스입니다.
/// </summary>
private IEnumerator ProcessSpawnMonsterCharacters()
{
    // 몬스터 스포너 목록을 셔플합니다.
    _monsterSpawners.Shuffle();

    // 스폰된 캐릭터 수를 초기화합니다.
    _spawnedCharacterCount = 0;

    // 모든 몬스터 스포너에 대해 처리합니다.
    for (int i = 0; i < _monsterSpawners.Count; i++)
    {
        // Start-spawned and custom-spawn spawners are left out. GetDespawnedCharacterCount applies
        // the same two filters, so the two counts can be compared.
        CharacterSpawner spawner = _monsterSpawners.Get(i);

        // 스포너가 시작 시 스폰되지 않도록 설정되어 있으며, 커스텀 스폰도 아니고,
        // 스폰 여부를 결정하는 메서드가 true를 반환하는 경우
        if (spawner.SpawnOnStart == false && spawner.CustomSpawn == false && spawner.DetermineSpawn() == true)
        {
            // 스포너를 통해 캐릭터를 스폰하고, 디스폰 콜백을 등록합니다.
            spawner.StartSpawn();
            // The callback is registered even if no character came out. Only a spawner whose
            // SpawnedCharacter exists adds to the count.
            spawner.RegisterDeathCallback(OnDespawnMonster);

            // 스폰된 캐릭터가 null이 아닌 경우 스폰된 캐릭터 수를 증가시킵니다.
            if (spawner.SpawnedCharacter != null)
            {
                // Spawns are spread one per frame by the wait below, and the remaining-monster
                // text is only set once the loop ends.
                _spawnedCharacterCount++;
            }

            // 프레임 종료까지 대기합니다.
            yield return new WaitForEndOfFrame();
        }
    }

    // 스폰된 캐릭터 수를 UI에 반영합니다.
    if (StageAsset.Data.Type == MapTypes.IngameBattle)
    {
        // Counts only direct spawners here. Wave characters are added to the total only in
        // OnDespawnMonster.
        XStaticBehaiour<UIManager>.Instance.RemainingMonsterText.SetText(_spawnedCharacterCount);
    }
}

/// <summary>
/// 몬스터가 디스폰할 때 호출됩니다.
/// </summary>
private void OnDespawnMonster()
{
    // 스폰한 캐릭터 수와 디스폰된 캐릭터 수를 구합니다.
    int spawnCount = GetSpawnCharacterCount();
    // Example: 6 from spawners plus 4 from character waves is 10 spawned; with 7 despawned the UI
    // shows 3.
    int despawnCount = GetDespawnedCharacterCount();

    // 스테이지 유형이 인게임 전투인 경우 남은 몬스터 수를 UI에 업데이트합니다.
    if (StageAsset.Data.Type == MapTypes.IngameBattle)
    {
        XStaticBehaiour<UIManager>.Instance.RemainingMonsterText.SetText(spawnCount - despawnCount);
    }

    // 스폰한 캐릭터 수와 디스폰된 캐릭터 수가 같다면 완료 지연 시간 후에 스테이지를 완료합니다.
    if (spawnCount == despawnCount)
    {
        // Completion runs only when the counts are equal, delayed by CompelteDelayTime.
        CoroutineNextTimer(CompelteDelayTime, CompleteStage);
    }
}

/// <summary>
/// 스폰된 캐릭터의 수를 구합니다.
/// </summary>
private int GetSpawnCharacterCount()
{
    // Only waves with the Character reward type add to the total. These are the same waves whose
    // spawners ActivateWaves hooks to OnDespawnMonster.
    int count = _spawnedCharacterCount;

    for (int i = 0; i < _waves.Length; i++)
    {
        if (_waves[i].RewardType == WaveRewardTypes.Character)
        {
            count += _waves[i].GetSpawnCharacterCount();
        }
    }

    return count;
}

/// <summary>
/// 디스폰된 캐릭터 수를 구합니다.
/// </summary>
private int GetDespawnedCharacterCount()
{
    // 디스폰된 캐릭터 수를 저장하기 위한 변수 초기화
    int count = 0;

    // 몬스터 스포너 목록 순회
    for (int i = 0; i < _monsterSpawners.Count; i++)
    {
        // Counts IsDespawned regardless of DetermineSpawn, unlike the spawn loop.
        CharacterSpawner spawner = _monsterSpawners.Get(i);

        // 스포너가 시작 시 스폰되지 않고, 커스텀 스폰이 아니며, 디스폰된 경우
        if (spawner.SpawnOnStart == false && spawner.CustomSpawn == false && spawner.IsDespawned == true)
        {
            // 디스폰된 캐릭터 수 증가
            count++;
        }
    }

    // 웨이브 목록 순회
    for (int i = 0; i < _waves.Length; i++)
    {
        // 보상 유형이 캐릭터인 웨이브인 경우
        if (_waves[i].RewardType == WaveRewardTypes.Character)
        {
            // 디스폰된 캐릭터 수 증가
            count += _waves[i].GetDespawnedCharacterCount();
        }
    }

    // 디스폰된 캐릭터 수 반환
    return count;
}

/// <summary>
/// 몬스터 웨이브를 활성화합니다.
/// </summary>
private void ActivateWaves()
{
    // 몬스터 웨이브가 존재하는지 확인합니다.
    if (_waves != null)
    {
        // 모든 몬스터 웨이브를 활성화합니다.
        for (int i = 0; i < _waves.Length; i++)
        {
            // Each wave is activated before its spawners get the despawn callback.
            _waves[i].Activate();

            // 보상 유형이 캐릭터인 경우, 캐릭터 웨이브의 디스폰 이벤트를 등록합니다.
            if (_waves[i].RewardType == WaveRewardTypes.Character)
            {
                // Waves of other reward types are activated but never count toward stage
                // completion.
                RegisterDespawnEvent(_waves[i].Waves);
            }
        }
    }
}

/// <summary>
/// 주어진 캐릭터 웨이브 리스트에 대해 디스폰 이벤트를 등록합니다.
/// </summary>
private void RegisterDespawnEvent(List<CharacterWave> characterWaves)
{
    // 캐릭터 웨이브 리스트가 유효한지 확인합니다.
    if (DataValidator.IsValid(characterWaves) == true)
    {
        // 모든 캐릭터 웨이브를 순회합니다.
        for (int i = 0; i < characterWaves.Count; i++)
        {
            // 캐릭터 스포너 배열이 null이 아닌지 확인합니다.
            if (characterWaves[i].Spawners != null)
            {
                // 모든 스포너에 대해 디스폰 이벤트를 등록합니다.
                for (int j = 0; j < characterWaves[i].Spawners.Length; j++)
                {
                    // Every spawner of every character wave reports to the same remaining-monster
                    // count.
                    characterWaves[i].Spawners[j].RegisterDeathCallback(OnDespawnMonster);
                }
            }
        }
    }
}

/// <summary>
/// 몬스터 웨이브를 비활성화합니다.
/// </summary>
private void DeactivateWaves()
{
    // 몬스터 웨이브가 존재하는지 확인합니다.
    if (_waves != null)
    {
        // 모든 몬스터 웨이브를 비활성화합니다.
        for (int i = 0; i < _waves.Length; i++)
        {
            _waves[i].Deactivate();
        }
    }
}

/// <summary>
/// 스테이지를 완료하는 메서드입니다.
/// </summary>
private void CompleteStage()
{
    // 경험치 획득 처리
    EssenceHandler.StageClearProcess();

    // 전투 스테이지 클리어 처리
    ClearBattleStage();

    // 해당 스테이지의 유형이 인게임 전투인 경우
    if (StageAsset.Data.Type == MapTypes.IngameBattle)
    {
        // 스테이지 클리어 이벤트 메시지 전송
        XStaticBehaiour<UIManager>.Instance.SpawnEventMessage(EventMessageNames.ClearStage);

        // 스테이지 진행 상황을 완료 상태로 설정
        ProfileInfo.Stage.SetStageProgress(StageProgress.Completed);

        // 보상 상자를 생성하며, 포탈 오브젝트를 소환
        SpawnRewardBoxes(false);
        // The Completed progress set above is written by SaveGameData below. On the next load,
        // SetupAsProgress takes the Completed branch and forces the portal instead.
        SpawnPortalObject();
    }
    else
    {
        // 다음 마일스톤을 잠금 해제합니다.
        UnlockNextMilestone();
    }

    // 게임 데이터를 저장
    GameApp.Instance.SaveGameData();
}

/// <summary>
/// 전투 스테이지를 클리어합니다.
/// </summary>
private void ClearBattleStage()
{
    // 스테이지의 타입에 따라 처리합니다.
    switch (StageAsset.Data.Type)
    {
        // 인게임 전투와 인게임 보스 전투인 경우
        case MapTypes.IngameBattle:
        // Both battle and boss clears refresh the food duration. CharacterInfo may be null, in
        // which case nothing happens.
        case MapTypes.IngameBoss:
            // 캐릭터 정보의 음식 지속 시간을 스테이지 클리어 후 갱신
            CharacterInfo?.Food.RefreshDurationStage();
            break;
    }
}

/// <summary>
/// 주어진 캐릭터 이름으로 패트롤 영역을 찾습니다.
/// </summary>
/// <param name="characterName">찾을 캐릭터의 이름</param>
/// <returns>찾은 패트롤 영역 또는 null</returns>
public PatrolAreaOfCharacterSpawner FindPatrolArea(CharacterNames characterName)
{
    // 패트롤 영역 배열이 유효한지 확인
    if (DataValidator.IsValid(_patrolAreas))
    {
        // 패트롤 영역을 순회하면서 주어진 캐릭터 이름과 일치하는 영역을 찾음
        for (int i = 0; i < _patrolAreas.Length; i++)
        {
            // The first area with a matching name wins; later duplicates are never returned.
            if (_patrolAreas[i].Name == characterName)
            {
                // 주어진 캐릭터 이름과 일치하는 패트롤 영역을 찾았을 경우, 해당 영역을 반환함
                return _patrolAreas[i];
            }
        }
    }

    // 주어진 캐릭터 이름과 일치하는 패트롤 영역을 찾지 못한 경우, null 반환
    return null;
}

/// <summary>
/// 포탈 오브젝트를 강제로 스폰합니다.
/// </summary>
private void ForceSpawnPortalObject()
{
    // 포탈 스포너가 null이 아닌 경우
    if (_portalSpawner != null)
    {
        // 포탈 스포너의 강제 스폰 메서드를 호출합니다.
        _portalSpawner.ForceComplete();
    }
}

/// <summary>
/// 포탈 오브젝트를 스폰합니다.
/// </summary>
private void SpawnPortalObject()
{
    // 포탈 스포너가 null이 아닌 경우
    if (_portalSpawner != null)
    {
        // 포탈 스포너의 OnCompleteStage 메서드를 호출합니다.
        _portalSpawner.OnCompleteStage();
    }
}

/// <summary>
/// 보상 상자 그룹을 초기화합니다.
/// </summary>
private void InitializeRewardBoxGroup()
{
    // 보상 상자 그룹이 null이 아닌 경우, 초기화 메소드를 호출합니다.
    _rewardBoxGroup?.Initialize(AreaName);
}

/// <summary>
/// 보상 상자들을 스폰하는 메서드입니다.
/// </summary>
/// <param name="isForceOperate">강제로 작동할지 여부</param>
private void SpawnRewardBoxes(bool isForceOperate)
{
    // 보상 상자 그룹이 null이 아닌 경우 보상 상자들을 스폰합니다.
    _rewardBoxGroup?.SpawnRewardBoxes(UnlockNextMilestone, isForceOperate);
}

/// <summary>
/// 다음 Milestone을 열 수 있도록 상태를 변경합니다.
/// </summary>
private void UnlockNextMilestone()
{
    // 현재 마일스톤이 null이 아닌 경우
    if (_nextMilestone != null)
    {
        // 현재 마일스톤을 열기(unlock) 상태로 변경합니다.
        _nextMilestone.Unlock();
    }
}
}
}
