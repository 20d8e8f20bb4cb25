/*
 * Creates one monster character at a time and configures it. The name comes from Name or a random
 * entry in Names and may be upgraded to its elite version; the character is placed inside a random
 * offset of SpawnArea after an optional effect. OnSpawnCharacter then applies the renderer,
 * patrol, camp, drop, target, flip, blink and summon settings and subscribes to the character's
 * death. On death the spawner records the position, clears SpawnedCharacter, fires the UnityEvent
 * and the one-shot callbacks, and, if UseRespawn is set, schedules StartSpawn. SpawnedCharacter
 * and _spawnCoroutine hold the state shared between these steps.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using ObmeRix.AI;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// 캐릭터를 생성하는 스포너.
    /// </summary>
    public class CharacterSpawner : XBehaviour
    {
        /// <summary>
        /// 스포너의 인덱스.
        /// </summary>
        public int Index;

        /// <summary>
        /// Used when UseCandidates is off or Names is empty. AutoSetting and OnValidate keep it
        /// paired with NameString.
        /// </summary>
        public CharacterNames Name;

        /// <summary>
        /// 스포너가 생성할 캐릭터의 GameObject 문자열.
        /// </summary>
        public string NameString;

        /// <summary>
        /// When set and Names has entries, GetCharacterName picks from Names instead of Name.
        /// OnValidate also rebuilds Names from NamesString only while this is set.
        /// </summary>
        public bool UseCandidates;

        /// <summary>
        /// 생성할 캐릭터의 후보.
        /// </summary>
        public CharacterNames[] Names;

        /// <summary>
        /// 스포너가 생성할 후보 캐릭터의 GameObject 문자열.
        /// </summary>
        public string[] NamesString;

        /// <summary>
        /// 스포너가 정예 몬스터를 생성할 수 있는 후보로 설정합니다. 설정된 캐릭터의 정예 버전 캐릭터가 나타납니다.
        /// </summary>
        [Tooltip("스포너가 정예 몬스터를 생성할 수 있는 후보로 설정합니다. 설정된 캐릭터의 정예 버전 캐릭터가 나타납니다.")]
        public bool UseEliteSpawn;

        /// <summary>
        /// 시작 되면 딜레이 후 스폰.
        /// </summary>
        public float SpawnDelayTimeOnStart;

        /// <summary>
        /// 생성하는데 걸리는 시간.
        /// </summary>
        public float SpawnWaitTime;

        /// <summary>
        /// 부활하는데 걸리는 시간.
        /// </summary>
        public float RespawnDelay;

        /// <summary>
        /// 스포너가 생성할 영역.
        /// </summary>
        public Vector2 SpawnArea;

        /// <summary>
        /// 스포너가 자동으로 생성할 캐릭터.
        /// </summary>
        public bool SpawnOnStart;

        /// <summary>
        /// 사용자가 원하는 시기에 캐릭터를 생성합니다.
        ///   BossSpawner, CheckPointSpawner, StoryClear 체크시 true. 기본은 false.
        /// </summary>
        public bool CustomSpawn;

        /// <summary>
        /// 스포너가 캐릭터를 자동으로 생성할 수 있는지 확인하는 플래그.
        /// </summary>
        public bool UseRespawn;

        /// <summary>
        /// Flips the spawned character once, during OnSpawnCharacter.
        /// </summary>
        public bool FlipOnSpawn;

        /// <summary>
        /// Given to the spawned character's Blink under the group's BlinkName, but only when both
        /// the group and Blink exist.
        /// </summary>
        public PositionGroup BlinkPosition;

        /// <summary>
        /// 캐릭터가 생성될 때 랜더러를 활성화 할 수 있는지 확인하는 플래그.
        /// </summary>
        public bool InitHideCharacterRenderer;

        /// <summary>
        /// When true, the character is spawned at the spawner's position without a parent instead
        /// of under this transform. In both cases its position is then set to the computed spawn
        /// position.
        /// </summary>
        public bool NoParentToSpawnedCharacter;

        /// <summary>
        /// Copied onto the spawned character in OnSpawnCharacter before its Initialization runs, as
        /// is BlockDropEXP.
        /// </summary>
        public bool BlockDropSpawn;

        public bool BlockDropEXP;

        public bool BlockAutoNaming;

        /// <summary>
        /// 캐릭터가 생성될 때 Target을 설정 할 수 있는지 확인하는 플래그.
        /// </summary>
        public bool SetTargetOnSpawn;

        /// <summary>
        /// 캐릭터가 생성될 때 Target Camp를 지정.
        /// </summary>
        public CharacterCamps TargetCharacterCamp;

        /// <summary>
        /// When set, the spawned character's own FixedTargetCharacterCamp flag is turned on. When
        /// false, the character's flag is left as it is.
        /// </summary>
        public bool FixedTargetCharacterCamp;

        /// <summary>
        /// Turns on SetPatrolBoundaryOfSpawnedCharacter. BoundsArea, BoundsExtentsLeft and
        /// BoundsExtentsRight apply only when the stage has no patrol area for the character's
        /// name.
        /// </summary>
        public bool PatrolBound;

        /// <summary>
        /// Size of the flying area, used when no stage patrol area matches.
        /// </summary>
        public Vector2 BoundsArea;

        /// <summary>
        /// 생성할 캐릭터의 소환의 중심이 되는 캐릭터.
        /// </summary>
        public CharacterNames SummomName;

        /// <summary>
        /// 소환사가 소환할 캐릭터.
        /// </summary>
        public CharacterSpawner[] SummomSpawners;

        /// <summary>
        /// 소환할 경우 나타나는 Effect Prefab.
        /// </summary>
        public GameObject SpawnVFXPrefab;

        /// <summary>
        /// 소환할 경우 나타나는 Sound.
        /// </summary>
        public SoundNames SpawnSoundName;

        /// <summary>
        /// 캐릭터가 사망한 경우 Invoke 하는 이벤트.
        /// </summary>
        public UnityEvent OnDeath;

        /// <summary>
        /// Filled by RegisterDeathCallback. It is invoked once on the next death and then cleared,
        /// so callers must register again for each life.
        /// </summary>
        private UnityAction OnDeathCallback { get; set; }

        /// <summary>
        /// Set to true in OnDeathCharacter; nothing in this class sets it back to false.
        /// </summary>
        public bool IsDespawned { get; set; }

        /// <summary>
        /// Where the character stood when it died, read before SpawnedCharacter is cleared.
        /// </summary>
        public Vector3 DeathPosition { get; set; }

        /// <summary>
        /// 스포너를 통해 생성된 캐릭터.
        /// </summary>
        public TSCharacter SpawnedCharacter { get; protected set; }

        /// <summary>
        /// Fetched from GameApp on every access. The elite quota and the quest checks go through
        /// it.
        /// </summary>
        public VProfile ProfileInfo
        {
            get
            {
                return GameApp.GetSelectedProfile();
            }
        }

        /// <summary>
        /// The running ProcessSpawnCharacter, kept so DespawnCharacter can stop a spawn that is
        /// still waiting out its effect delay. Set back to null when the routine finishes.
        /// </summary>
        private Coroutine _spawnCoroutine = null;

        protected override void OnStart()
        {
            base.OnStart();

            if (SpawnOnStart)
            {
                // Spawns automatically only when SpawnOnStart is set. Otherwise StartSpawn or
                // StartSpawnCharacter must be called from outside.
                StartXCoroutine(ProcessSpawnOnStart());
            }
        }

        private IEnumerator ProcessSpawnOnStart()
        {
            // Waits for any scene change to end, since StartSpawn refuses to spawn during one.
            yield return new WaitUntil(() =>
            {
                return !XScene.IsChangeScene;
            });

            // The two delays run one after the other. With SpawnDelayTimeOnStart 1.2 and
            // SpawnWaitTime 0.5, spawning begins 1.7 seconds after the scene change ends.
            if (0.0f < SpawnDelayTimeOnStart)
            {
                yield return new WaitForSeconds(SpawnDelayTimeOnStart);
            }

            if (0.0f < SpawnWaitTime)
            {
                yield return new WaitForSeconds(SpawnWaitTime);
            }

            LogInfo("씬이 시작되면 캐릭터를 스폰합니다.");
            // A virtual call, so subclasses such as the boss spawner take their own path here.
            StartSpawnCharacter();
        }

        /// <summary>
        /// 생성 위치를 반환.
        /// </summary>
        private Vector3 GetSpawnPosition()
        {
            // 생성 위치 (범위를 랜덤)
            if (false == SpawnArea.IsZero())
            {
                LogInfo("캐릭터를 생성 위치를 무작위로 설정합니다. 생성 영역:{0}", SpawnArea);
                // Adds to the spawner position the vector that TSRandomEx.GetVector3Value returns
                // for SpawnArea. A zero SpawnArea keeps the exact spawner position.
                return (position + TSRandomEx.GetVector3Value(SpawnArea));
            }

            return position;
        }

        public bool DetermineSpawn()
        {
            return true;
        }

        /// <summary>
        /// Used by respawn. It is refused during a scene change, and otherwise runs
        /// StartSpawnCharacter after SpawnWaitTime.
        /// </summary>
        public void StartSpawn()
        {
            LogInfo("캐릭터 생성을 시작합니다.");

            if (XScene.IsChangeScene)
            {
                LogWarning("씬을 전환 중에는 캐릭터를 생성할 수 없습니다. {0}", this.GetHierarchyName());
                return;
            }

            // Returning early at the check above schedules nothing, so a respawn that lands during
            // a scene change does not happen.
            CoroutineNextTimer(SpawnWaitTime, StartSpawnCharacter);
        }

        private CharacterNames GetCharacterName()
        {
            // Names is read only when UseCandidates is set. Otherwise Name is returned even when
            // it is None.
            if (UseCandidates && 0 < Names.Length)
            {
                // A single candidate is returned directly, without calling the random helper.
                if (Names.Length == 1)
                {
                    return Names[0];
                }

                // Picks an index through TSRandomEx.Range with the bounds 0 and Names.Length.
                return Names[TSRandomEx.Range(0, Names.Length)];
            }

            return Name;
        }

        public virtual void StartSpawnCharacter()
        {
            CharacterNames spawnCharacterName = GetCharacterName();

            if (UseEliteSpawn)
            {
                // None here means the stage's elite quota is full or the character data was not
                // found, and the spawn is dropped. Data that has no elite entry keeps the normal
                // name.
                spawnCharacterName = GetEliteCharacterName(spawnCharacterName);
                if (spawnCharacterName == CharacterNames.None)
                {
                    // 정예 캐릭터가 나타나지 않도록 설정시.
                    return;
                }
            }

            // Also catches a Name or candidate entry that is None.
            if (spawnCharacterName == CharacterNames.None)
            {
                LogWarning("설정된 캐릭터가 없습니다. 캐릭터를 생성할 수 없습니다.");
                return;
            }

            // Stored so that StopSpawning can cancel it.
            _spawnCoroutine = StartXCoroutine(ProcessSpawnCharacter(spawnCharacterName));
        }

        private IEnumerator ProcessSpawnCharacter(CharacterNames spawnCharacterName)
        {
            Vector3 spawnPosition = GetSpawnPosition();

            // 생성 이펙트 재생시, 이펙트가 모두 플레이되기 전에 캐릭터를 생성.
            if (SpawnVFXPrefab != null)
            {
                // The fixed one-second wait after the effect is also why DespawnCharacter stops
                // this coroutine.
                SpawnVisualEffect(spawnPosition);
                yield return new WaitForSeconds(1.0f);
            }

            // 캐릭터를 생성.
            if (NoParentToSpawnedCharacter)
            {
                // The spawn location given here is only the creation point; position is set to
                // spawnPosition just below.
                SpawnedCharacter = ResourcesManager.SpawnMonsterCharacter(spawnCharacterName, position);
            }
            else
            {
                SpawnedCharacter = ResourcesManager.SpawnMonsterCharacter(spawnCharacterName, transform);
            }

            // A null result skips all setup, so SpawnedCharacter stays null and no death
            // subscription is made for this attempt.
            if (SpawnedCharacter != null)
            {
                SpawnedCharacter.position = spawnPosition;

                SpawnSoundEffect();

                LogInfo("캐릭터를 생성합니다. 생성한 캐릭터:{0}", SpawnedCharacter.GetHierarchyName());

                // 스포너 셋업.
                OnSpawnCharacter();
            }

            _spawnCoroutine = null;
        }

        private void StopSpawning()
        {
            StopXCoroutine(ref _spawnCoroutine);
        }

        public CharacterNames GetEliteCharacterName(CharacterNames spawnCharacterName)
        {
            // Spawners with CustomSpawn set bypass the stage elite quota; every other spawner asks
            // the stage. OnSpawnEliteCharacter applies the same rule when counting.
            if (false == CustomSpawn && false == ProfileInfo.Stage.DetermineSpawnElite())
            {
                // 스테이지에서 정예 몬스터 제한 개수가 가득찼으면 정예 몬스터를 나타나지 않도록함.
                return CharacterNames.None;
            }

            // Reads a clone of the character data. Its Elite field, when set, replaces the
            // requested name, and otherwise the requested name is kept.
            CharacterData spawnCharacteData = JsonDataManager.FindCharacterDataClone(spawnCharacterName);
            if (spawnCharacteData.IsValid())
            {
                if (spawnCharacteData.Elite != CharacterNames.None)
                {
                    LogInfo("생성하는 캐릭터를 정예 캐릭터로 변환합니다. {0}", spawnCharacteData.Elite.ToLogString());
                    return spawnCharacteData.Elite;
                }
                else
                {
                    LogWarning("정예 캐릭터를 찾을 수 없습니다. 현재 캐릭터({0})를 생성합니다.", spawnCharacterName);
                    return spawnCharacterName;
                }
            }
            else
            {
                LogWarning("생성하는 캐릭터를 찾을 수 없습니다.");
                return CharacterNames.None;
            }
        }

        /// <summary>
        /// 캐릭터가 생성될 경우 호출 하는 함수
        /// </summary>
        protected void OnSpawnCharacter()
        {
            // SpawnedCharacter must be non-null on entry, which both callers check. The drop flags
            // are set before Initialization, and the death handler is attached right after it.
            HideCharacterRendererOnSpawn();

            SetPatrolBoundaryOfSpawnedCharacter();

            AutoSetTargetCamp();

            SpawnedCharacter.BlockDropSpawn = BlockDropSpawn;
            SpawnedCharacter.BlockDropEXP = BlockDropEXP;
            SpawnedCharacter.Initialization();
            // OnDeathCharacter removes this handler itself, so a reused character, such as the
            // boss, can be subscribed again on its next spawn.
            SpawnedCharacter.MyVital.Life.OnDeath += OnDeathCharacter;

            if (SetTargetOnSpawn)
            {
                StartAutoSetTarget();
            }

            if (FlipOnSpawn)
            {
                SpawnedCharacter.Flip();
            }

            if (BlinkPosition != null && SpawnedCharacter.Blink != null)
            {
                SpawnedCharacter.Blink.SetBlinkPositionGroup(BlinkPosition.BlinkName, BlinkPosition);
            }

            // TimeLine에서 소환 관련 작업. 소환하는 주체에 PositionGroup을 등록.
            SetPositionGroup();

            OnSpawnEliteCharacter();
        }

        private void OnSpawnEliteCharacter()
        {
            // Only characters of Elite grade from spawners without CustomSpawn count toward the
            // stage quota.
            if (false == CustomSpawn && SpawnedCharacter.Grade == MonsterGrades.Elite)
            {
                ProfileInfo.Stage.OnSpawnElite();
            }
        }

        private void HideCharacterRendererOnSpawn()
        {
            if (InitHideCharacterRenderer)
            {
                // Hides the renderer once at spawn; this class contains no step that shows it
                // again.
                SpawnedCharacter.CharacterRenderer.Hide();
                LogInfo("생성된 캐릭터의 랜더러를 숨깁니다. 생성한 캐릭터:{0}", SpawnedCharacter.GetHierarchyName());
            }
        }

        private void SetPatrolBoundaryOfSpawnedCharacter()
        {
            if (PatrolBound == false)
            {
                return;
            }

            if (SpawnedCharacter.Brain == null)
            {
                return;
            }

            // Looked up by the spawned character's name, so every spawner of that character gets
            // the same stage patrol area when one exists.
            PatrolAreaOfCharacterSpawner patrolAreaOfCharacterSpawner = GameApp.Instance.gameManager.Stage.FindPatrolArea(SpawnedCharacter.Name);

            // 새가 날아다니는 캐릭터는
            AIActionFlyInArea aiActionFlyInArea = SpawnedCharacter.Brain.FindAction<AIActionFlyInArea>();
            if (aiActionFlyInArea != null)
            {
                if (patrolAreaOfCharacterSpawner != null)
                {
                    // The flying centre is the collider's world centre, which is the area's
                    // position plus the collider offset. The area size is the collider size.
                    aiActionFlyInArea.SpawnPosition = patrolAreaOfCharacterSpawner.position + (Vector3)patrolAreaOfCharacterSpawner.AreaCollider.offset;
                    aiActionFlyInArea.Area = patrolAreaOfCharacterSpawner.AreaCollider.size;
                    LogInfo(SpawnedCharacter.Name.ToLogString() + "의 미리 설정한 PatrolArea 클래스를 찾아 캐릭터의 순찰 영역을 설정합니다.");
                }
                else
                {
                    // Without a stage area, flying is centred on where the character was placed,
                    // with BoundsArea as its size.
                    aiActionFlyInArea.SpawnPosition = SpawnedCharacter.position;
                    aiActionFlyInArea.Area = BoundsArea;
                    LogInfo(SpawnedCharacter.Name.ToLogString() + "의 미리 설정한 영역값에 따라 캐릭터의 순찰 영역을 설정합니다.");
                }
            }

            AIActionPatrolOnGround aiActionPatrolOnGround = SpawnedCharacter.Brain.FindAction<AIActionPatrolOnGround>();
            if (aiActionPatrolOnGround != null)
            {
                if (patrolAreaOfCharacterSpawner != null)
                {
                    // Half the collider width is used on each side. A collider 10 wide on an area
                    // at x 40 passes the centre 40 with extents 5 and 5.
                    float boundsExtents = patrolAreaOfCharacterSpawner.AreaCollider.size.x * 0.5f;
                    aiActionPatrolOnGround.RefreshBoundary(patrolAreaOfCharacterSpawner.position.x, boundsExtents, boundsExtents);
                    LogInfo(SpawnedCharacter.Name.ToLogString() + "의 미리 설정한 PatrolArea 클래스를 찾아 캐릭터의 순찰 영역을 설정합니다.");
                }
                else
                {
                    // This fallback uses the spawner's x rather than the character's, with left
                    // and right extents set separately.
                    aiActionPatrolOnGround.RefreshBoundary(position.x, BoundsExtentsLeft, BoundsExtentsRight);
                    LogInfo(SpawnedCharacter.Name.ToLogString() + "의 미리 설정한 영역값에 따라 캐릭터의 순찰 영역을 설정합니다.");
                }
            }
        }

        /// <summary>
        /// Left and right extents measured from the spawner's x, used for ground patrol when no
        /// stage patrol area matches.
        /// </summary>
        public float BoundsExtentsLeft;

        public float BoundsExtentsRight;

        private void AutoSetTargetCamp()
        {
            // 진영을 설정.
            if (CharacterCamps.None != TargetCharacterCamp)
            {
                // TargetCharacterCamp None leaves the character's own camp setting untouched.
                SpawnedCharacter.SetTargetCamp(TargetCharacterCamp);
                LogInfo("생성된 캐릭터의 목표 캐릭터 진영을 설정합니다. 생성한 캐릭터:{0}, 목표 진영:{1}", SpawnedCharacter.GetHierarchyName(), TargetCharacterCamp);
            }

            // 진영 고정시.
            if (FixedTargetCharacterCamp)
            {
                SpawnedCharacter.FixedTargetCharacterCamp = FixedTargetCharacterCamp;
                LogInfo("생성된 캐릭터의 목표 캐릭터 진영을 고정합니다. 생성한 캐릭터:{0}, 목표 진영:{1}", SpawnedCharacter.GetHierarchyName(), TargetCharacterCamp);
            }
        }

        private void StartAutoSetTarget()
        {
            // 타겟으로 설정할 진영이 지정되었으면.
            if (CharacterCamps.None != TargetCharacterCamp)
            {
                // No target search runs without a camp. OnValidate logs an error when
                // SetTargetOnSpawn is set without one.
                StartXCoroutine(AutoSetTargetOfSpawnedCharacter());
            }
        }

        private IEnumerator AutoSetTargetOfSpawnedCharacter()
        {
            // Checks once per frame until the character is alive. If SpawnedCharacter becomes null
            // first, through death or despawn, the routine ends without setting a target.
            while (true)
            {
                if (null == SpawnedCharacter)
                {
                    yield break;
                }

                if (SpawnedCharacter.IsAlive)
                {
                    break;
                }

                yield return null;
            }

            TSCharacter candidate = null;

            // Player targets the player, Ally picks the nearest monster, and Monster picks the
            // nearest ally. Any other camp leaves the candidate null, so no target is set.
            switch (TargetCharacterCamp)
            {
                case CharacterCamps.Player:
                    {
                        candidate = Singleton<CharacterManager>.Instance.Player;
                    }
                    break;

                case CharacterCamps.Ally:
                    {
                        candidate = GetNearestCharacter(Singleton<CharacterManager>.Instance.Monsters);
                    }
                    break;

                case CharacterCamps.Monster:
                    {
                        candidate = GetNearestCharacter(Singleton<CharacterManager>.Instance.Alliances);
                    }
                    break;
            }

            // 가장 가까운 타겟을 설정.
            if (null != candidate)
            {
                SpawnedCharacter.SetTarget(candidate);
                LogInfo("생성된 캐릭터의 가장 가까운 타겟 캐릭터를 설정합니다. 생성한 캐릭터:{0}, 목표 캐릭터:{1}", SpawnedCharacter.GetHierarchyName(), candidate.GetHierarchyName());
            }
        }

        /// <summary>
        /// 생성한 캐릭터와 가장 가까운 캐릭터를 반환.
        /// </summary>
        private TSCharacter GetNearestCharacter(List<TSCharacter> candidates)
        {
            // 생성된 캐릭터와 가장 가까운 타겟 캐릭터를 찾음.
            TSCharacter nearestCharacter = null;

            // Distance is measured from the spawner, not from the spawned character. An empty list
            // returns null, and ties keep the earlier entry because the comparison is strictly
            // less-than.
            if (0 < candidates.Count)
            {
                float minDistance = float.MaxValue;

                for (int i = 0; i < candidates.Count; i++)
                {
                    // 거리.
                    float distance = Vector3.Distance(this.position, candidates[i].position);

                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        nearestCharacter = candidates[i];
                    }
                }
            }

            return nearestCharacter;
        }

        private void SetPositionGroup()
        {
            if (SpawnedCharacter == null)
            {
                return;
            }

            // A character with Summon receives SummomName and SummomSpawners only when SummomName
            // is set. Setting SummomName for a character without Summon only logs an error.
            if (SpawnedCharacter.Summon != null)
            {
                // 소환자
                if (SummomName != CharacterNames.None)
                {
                    SpawnedCharacter.Summon.SetSummomSpawner(SummomName, SummomSpawners);
                }
            }
            else
            {
                if (SummomName != CharacterNames.None)
                {
                    LogError("Summon를 사용하지 않는 캐릭터의 스포너에서 SummomName이 설정되어있습니다. {0}", this.GetHierarchyPath());
                }
            }
        }

        /// <summary>
        /// 스포너에서 등록한 죽을 경우 콜백을 등록할 시 이벤트.
        /// </summary>
        public void RegisterDeathCallback(UnityAction action)
        {
            // A null action is ignored, so nothing is added and nothing is logged.
            if (null == action)
            {
                return;
            }

            OnDeathCallback += action;

            LogInfo("캐릭터 스포너({0})에서 생성한 캐릭터의 사망 이벤트({1})를 추가합니다.", this.GetHierarchyName(), action.Method.Name);
        }

        /// <summary>
        /// 캐릭터가 사망할 경우 이벤트.
        /// </summary>
        protected virtual void OnDeathCharacter()
        {
            // SpawnedCharacter is cleared before the callbacks and the respawn, because
            // RespawnCharacter returns early while it is non-null.
            IsDespawned = true;

            // 스폰자에서 등록한 캐릭터의 경우 스폰자에서만 리스폰이 되도록 처리.
            if (SpawnedCharacter != null)
            {
                DeathPosition = SpawnedCharacter.position;
                SpawnedCharacter.MyVital.Life.OnDeath -= OnDeathCharacter;
                SpawnedCharacter = null;
            }

            CallDeathEvent();

            if (UseRespawn)
            {
                RespawnCharacter();
            }
        }

        public void DespawnCharacter()
        {
            // Stops a pending spawn coroutine first, so a delayed spawn cannot create a character
            // after the despawn. No death events or respawn follow.
            StopSpawning();

            if (SpawnedCharacter != null)
            {
                SpawnedCharacter.Despawn();
                SpawnedCharacter = null;
            }
        }

        private void CallDeathEvent()
        {
            // UnityEvent listeners stay registered across deaths, while the callbacks below run
            // only once.
            OnDeath?.Invoke();

            if (OnDeathCallback != null)
            {
                OnDeathCallback();
                OnDeathCallback = null;
            }
        }

        private void RespawnCharacter()
        {
            // The delays add up: with RespawnDelay 3 and SpawnWaitTime 0.5, ProcessSpawnCharacter
            // starts 3.5 seconds after the death, and a VFX prefab adds one more second before the
            // character appears.
            if (null != SpawnedCharacter)
            {
                return;
            }

            // 캐릭터가 없으면 생성 실행.
            CoroutineNextTimer(RespawnDelay, StartSpawn);
        }

        private void SpawnVisualEffect(Vector3 spawnPosition)
        {
            if (SpawnVFXPrefab != null)
            {
                LogInfo("캐릭터 생성 이펙트를 생성합니다. {0}", SpawnVFXPrefab.name);
                // The effect is placed at the computed spawn position.
                VFXManager.Spawn(SpawnVFXPrefab, spawnPosition, true);
            }
        }

        private void SpawnSoundEffect()
        {
            if (SpawnSoundName != SoundNames.None)
            {
                // The sound plays at the spawner's position, which can differ from a randomised
                // spawn position.
                AudioManager.Instance.PlaySFXOneShot(SpawnSoundName, position);
            }
        }

        public override void AutoGetComponents()
        {
            if (SummomName != CharacterNames.None)
            {
                // Runs only when SummomName is set. GetComponentsInChildren also returns this
                // spawner itself, since it sits on the same object.
                SummomSpawners = GetComponentsInChildren<CharacterSpawner>();
            }
        }

        /// <summary>
        /// 자동으로 설정합니다.
        /// </summary>
        public override void AutoSetting()
        {
            // Copies the enums into their string mirrors. A None Name leaves NameString unchanged,
            // and NamesString is rebuilt in full only when DataValidator accepts Names.
            if (Name != CharacterNames.None)
            {
                NameString = Name.ToString();
            }

            if (DataValidator.IsValidArray(Names))
            {
                NamesString = new string[Names.Length];
                for (int i = 0; i < Names.Length; i++)
                {
                    NamesString[i] = Names[i].ToString();
                }
            }
        }

        public override void AutoNaming()
        {
            if (BlockAutoNaming)
            {
                return;
            }
        }

        private void OnValidate()
        {
            // Reads the string mirrors back into the enums, converting Names only while
            // UseCandidates is set.
            TSEnumEx.ConvertTo(ref Name, NameString);

            if (UseCandidates)
            {
                TSEnumEx.ConvertTo(ref Names, NamesString);
            }

            if (SetTargetOnSpawn && CharacterCamps.None == TargetCharacterCamp)
            {
                Log.Error("생성시 타겟 설정시 타겟의 진영이 설정되지 않았습니다. : " + this.GetHierarchyPath());
            }
        }

        private void AutoNameSetting()
        {
            // Rewrites "Spearmen" as "Spearman" in the name strings and parses the enums again. A
            // list with a single candidate is then folded into Name and NameString, and both
            // arrays are set to null.
            if (NameString.Contains("Spearmen"))
            {
                NameString = NameString.Replace("Spearmen", "Spearman");
                TSEnumEx.ConvertTo(ref Name, NameString);
            }

            if (DataValidator.IsValidArray(NamesString))
            {
                for (int i = 0; i < NamesString.Length; i++)
                {
                    if (NamesString[i].Contains("Spearmen"))
                    {
                        NamesString[i] = NamesString[i].Replace("Spearmen", "Spearman");
                        TSEnumEx.ConvertTo(ref Names[i], NamesString[i]);
                    }
                }

                if (NamesString.Length == 1)
                {
                    Name = Names[0];
                    NameString = NamesString[0];
                    Names = null;
                    NamesString = null;
                }
            }
        }

        protected void LogInfo(string format, params object[] args)
        {
            // Each message is prefixed with the hierarchy name and Index, then logged under the
            // CharacterSpawn tag.
            string prefix = string.Format("{0}({1}), ", this.GetHierarchyName(), Index);
            Log.Info(LogTags.CharacterSpawn, prefix + format, args);
        }

        protected void LogWarning(string format, params object[] args)
        {
            string prefix = string.Format("{0}({1}), ", this.GetHierarchyName(), Index);
            Log.Warning(LogTags.CharacterSpawn, prefix + format, args);
        }

        private void LogError(string format, params object[] args)
        {
            string prefix = string.Format("{0}({1}), ", this.GetHierarchyName(), Index);
            // Unlike the other two helpers, this one passes no CharacterSpawn tag to Log.Error.
            Log.Error(prefix + format, args);
        }
    }
}
