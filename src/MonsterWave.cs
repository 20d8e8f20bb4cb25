using System.Collections;
using System.Collections.Generic;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
	/// <summary>
	/// 시간에 따라 순차적으로 몬스터를 생성하는 기능을 제공합니다.
	/// </summary>
	public class MonsterWave : XBehaviour
	{
		/// <summary>
		/// 몬스터 생성기의 부모 Transform
		/// 자식 계층 구조로 몬스터 생성기의 개체 수를 파악하여 Waves를 자동 설정합니다.
		/// </summary>
		public Transform WaveParent;

		/// <summary>
		/// 첫 웨이브 시작 대기 시간
		/// </summary>
		public float FirstWaveStartDelayTime;

		/// <summary>
		/// 다음 웨어브까지 간격
		/// </summary>
		public float IntervalTimePerWave;

		/// <summary>
		/// 전투 경계를 사용할지 여부
		/// </summary>
		public bool UseBattleBoundaries;

		/// <summary>
		/// 전투 경계 오브젝트
		/// </summary>
		public GameObject[] BattleBoundaries;

		/// <summary>
		/// 전투 경계 해제 시 표시할 VFX 프리팹
		/// </summary>
		public GameObject BoundaryDespawnVFXPrefab;

		/// <summary>
		/// 몬스터 웨이브 완료 후 획득하는 보상이 표시될 지점
		/// </summary>
		public Transform RewardPoint;

		/// <summary>
		/// 보상 종류
		/// </summary>
		public DropSpawnerNames RewardType;

		/// <summary>
		/// 몬스터 웨이브가 시작되었음을 표시하기 위해 몬스터 생성기의 Renderer를 표시합니다.
		/// </summary>
		public SpriteRenderer TriggerRenderer;

		/// <summary>
		/// 웨이브 몬스터 생성을 완료 했을 때 호출
		/// </summary>
		[Space]
		public UnityEvent OnCompleteEvent;

		/// <summary>
		/// 웨이브에서 몬스터를 순차적으로 생성하기 위한 정의 정보 목록
		/// </summary>
		public List<CharacterWave> Waves = new List<CharacterWave>();

		/// <summary>
		/// 웨이브 기능이 활성화 되었는지 여부
		/// </summary>
		public bool IsActive { get; private set; }

		/// <summary>
		/// 몬스터 생성을 시작했는지 여부
		/// </summary>
		public bool IsProress => _spawnCoroutine != null;

		/// <summary>
		/// 이벤트를 완료했는지 여부
		/// </summary>
		public bool IsCompleted { get; private set; }

		/// <summary>
		/// 현재 웨이브 인덱스
		/// </summary>
		public int WaveIndex { get; protected set; }

		/// <summary>
		/// 현재 웨이브 정보를 가져옵니다.
		/// </summary>
		public CharacterWave CurrentWave
		{
			get
			{
				// Returns null once WaveIndex passes the last wave, which ends the ProcessSpawn
				// loop.
				if (Waves is not null && Waves.Count > WaveIndex)
				{
					return Waves[WaveIndex];
				}
				return null;
			}
		}

		private Coroutine _spawnCoroutine;

		/// <summary>
		/// 현재 이벤트의 플레이어 캐릭터 정보를 가져옵니다.
		/// </summary>
		public VCharacter CharacterInfo
		{
			get
			{
				return GameApp.GetSelectedCharacter();
			}
		}

		protected void Awake()
		{
			// Builds waves from the hierarchy only when none are set in the inspector.
			if (!Waves.IsValid())
			{
				SetupWave();
			}

			DeactivateBattleBoundaries();

			if (TriggerRenderer != null)
			{
				TriggerRenderer.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 웨이브 정의 정보를 설정합니다.
		/// </summary>
		private void SetupWave()
		{
			if (WaveParent == null)
			{
				WaveParent = transform;
			}

			CharacterSpawner[] spawners;
			int waveIndex = 0;

			// Nulls are removed so indexes below line up with child groups.
			DataValidator.RemoveNull(Waves);

			// Each child of WaveParent that holds spawners becomes one wave, in hierarchy order;
			// children without spawners do not advance the wave index.
			for (int i = 0; i < WaveParent.childCount; ++i)
			{
				spawners = WaveParent.GetChild(i).GetComponentsInChildren<CharacterSpawner>();
				if (spawners.IsValid())
				{
					if (Waves.Count > waveIndex)
					{
						Waves[waveIndex].SetSpawners(spawners);
					}
					else
					{
						Waves.Add(new CharacterWave(spawners));
					}
					waveIndex++;
				}
				else if (Waves.Count > waveIndex)
				{
					// A child without spawners clears the spawners of the wave at the current
					// index, which the next child with spawners then fills.
					Waves[waveIndex].ResetSpawners();
				}
			}
		}

		#region Global Event

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();

			GlobalEvent.Register(GlobalEventType.PLAYER_CHARACTER_DEATH, OnPlayerCharacterDeath);
			GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();

			GlobalEvent.Unregister(GlobalEventType.PLAYER_CHARACTER_DEATH, OnPlayerCharacterDeath);
			GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
		}

		private void OnPlayerCharacterDeath()
		{
			Log.Info("플레이어 캐릭터가 사망했습니다. 몬스터 웨이브를 종료합니다.");
			StopSpawn();
		}

		private void OnMoveToStage()
		{
			Log.Info("스테이지를 이동합니다. 몬스터 웨이브를 종료합니다.");
			StopSpawn();
		}


		#endregion Global Event

		/// <summary>
		/// 몬스터 웨이브를 활성화 설정합니다.
		/// </summary>
		public virtual void Activate()
		{
			IsActive = true;
		}

		/// <summary>
		/// 몬스터 웨이브를 비활성화 설정합니다.
		/// </summary>
		public virtual void Deactivate()
		{
			IsActive = false;
		}

		/// <summary>
		/// 몬스터 생성을 시작합니다.
		/// </summary>
		public virtual void StartSpawn()
		{
			// Activate must be called first; otherwise nothing starts.
			if (!IsActive)
			{
				return;
			}

			if (UseBattleBoundaries)
			{
				ActivateBattleBoundaries();
			}

			// Every wave is reshuffled on each start, including those already spawned.
			for (int i = 0; i < Waves.Count; i++)
			{
				Waves[i].TryShuffle();
			}

			// A running coroutine is not restarted, so repeated calls only reshuffle.
			if (_spawnCoroutine == null)
			{
				_spawnCoroutine = StartXCoroutine(ProcessSpawn());
			}
		}

		/// <summary>
		/// 몬스터 생성을 중지합니다.
		/// </summary>
		protected virtual void StopSpawn()
		{
			StopXCoroutine(ref _spawnCoroutine);
		}

		protected virtual IEnumerator ProcessSpawn()
		{
			int spawnCount, spawnCountAtOnce, spawnEliteCount;
			float remainingTimeUntilStart;
			string messageFormat;

			// 처음 몬스터 생성을 시작할 때까지 카운트 다운 텍스트를 표시합니다.
			if (FirstWaveStartDelayTime > 0f)
			{
				remainingTimeUntilStart = FirstWaveStartDelayTime;
				messageFormat = JsonDataManager.FindStringClone("Stage_Event_Wave");

				// Counts down in whole seconds: a delay of 3 shows 3, 2, 1; a delay of 2.5 shows
				// 2.5, 1.5, 0.5.
				while (remainingTimeUntilStart > 0f)
				{
					Resource.ResourcesManager.SpawnQuestNotice(string.Format(messageFormat, remainingTimeUntilStart));
					yield return new WaitForSeconds(1f);
					remainingTimeUntilStart--;
				}
				messageFormat = null;
			}

			while (CurrentWave != null)
			{
				// Cached once per wave; batches wait this long after SpawnCountAtOnce spawns.
				WaitForSeconds waitFormIntervalTime = new WaitForSeconds(CurrentWave.IntervalTime);
				spawnCount = CurrentWave.SpawnCount;
				spawnCountAtOnce = CurrentWave.SpawnCountAtOnce;
				spawnEliteCount = CurrentWave.SpawnEliteCount;

				// 정예 스포너를 찾아 우선적으로 생성
				if (CurrentWave.SpawnEliteCount > 0)
				{
					for (int j = 0; spawnEliteCount > 0 && j < CurrentWave.Spawners.Length; j++)
					{
						if (CurrentWave.Spawners[j].UseEliteSpawn)
						{
							if (CurrentWave.Spawners[j].DetermineSpawn())
							{
								CurrentWave.Spawners[j].StartSpawn();
								CurrentWave.Spawners[j].RegisterDeathCallback(OnDespawnCharacter);

								// Example: SpawnCountAtOnce 3 spawns three, then waits
								// IntervalTime; between spawns within a batch it waits one frame.
								spawnCountAtOnce--;
								spawnEliteCount--;
								spawnCount--;
								LogInfo("{0} 웨이브의 정예 몬스터({0})를 생성했습니다. {1}/{2}", WaveIndex, spawnCount, spawnCountAtOnce);

								// The wave stops once SpawnCount spawns are made, even if spawners
								// remain.
								if (spawnCount <= 0)
								{
									break;
								}

								if (spawnCountAtOnce <= 0)
								{
									spawnCountAtOnce = CurrentWave.SpawnCountAtOnce;
									yield return waitFormIntervalTime;
								}
								else
								{
									yield return new WaitForEndOfFrame();
								}
							}
						}
					}
				}

				// 일반 스포너 생성
				for (int j = 0; spawnCount > 0 && j < CurrentWave.Spawners.Length; ++j)
				{
					if (!CurrentWave.Spawners[j].UseEliteSpawn)
					{
						if (CurrentWave.Spawners[j].DetermineSpawn())
						{
							CurrentWave.Spawners[j].StartSpawn();
							CurrentWave.Spawners[j].RegisterDeathCallback(OnDespawnCharacter);

							spawnCountAtOnce--;
							spawnCount--;
							LogInfo("{0} 웨이브의 몬스터를 생성했습니다. {1}/{2}", WaveIndex, spawnCount, spawnCountAtOnce);

							// This break ends only this loop.
							if (spawnCount <= 0)
							{
								break;
							}

							if (spawnCountAtOnce <= 0)
							{
								spawnCountAtOnce = CurrentWave.SpawnCountAtOnce;
								yield return waitFormIntervalTime;
							}
							else
							{
								yield return new WaitForEndOfFrame();
							}
						}
					}
				}

				LogInfo("{0} 웨이브의 모든 몬스터를 생성했습니다. 몬스터 수: {1}", WaveIndex + 1, CurrentWave.Spawners.Length);

				// Only one wave spawns per start; subclasses advance WaveIndex and call StartSpawn
				// again.
				StopSpawn();
				yield break;
			}
		}

		/// <summary>
		/// Hook for subclasses, registered as each spawner's death callback.
		/// </summary>
		protected virtual void OnDespawnCharacter()
		{
		}

		/// <summary>
		/// 전투 경계를 활성화합니다.
		/// </summary>
		protected void ActivateBattleBoundaries()
		{
			if (BattleBoundaries.IsValidArray())
			{
				for (int i = 0; i < BattleBoundaries.Length; ++i)
				{
					BattleBoundaries[i].SetActive(true);
				}
			}
		}

		/// <summary>
		/// 전투 경계를 비활성화합니다.
		/// </summary>
		protected void DeactivateBattleBoundaries()
		{
			if (BattleBoundaries.IsValidArray())
			{
				for (int i = 0; i < BattleBoundaries.Length; ++i)
				{
					BattleBoundaries[i].SetActive(false);
				}
			}
		}

		/// <summary>
		/// 전투 경계가 해제될 때 VFX를 생성합니다.
		/// </summary>
		protected void SpawnBoundaryDespawnVFX()
		{
			for (int i = 0; i < BattleBoundaries.Length; ++i)
			{
				if (BattleBoundaries[i].activeSelf)
				{
					VFXManager.Spawn(BoundaryDespawnVFXPrefab, BattleBoundaries[i].transform.position, true);
				}
			}
		}

		/// <summary>
		/// Clears IsActive, so StartSpawn does nothing until Activate is called again.
		/// </summary>
		protected virtual void OnCompletionOfAllWaves()
		{
			LogInfo("모든 웨이브가 완료되었습니다.");

			IsActive = false;
			IsCompleted = true;
			CallCompleteEvent();

			// VFX spawns while boundaries are still active, since it checks activeSelf; they are
			// hidden 0.5 s later.
			if (UseBattleBoundaries)
			{
				SpawnBoundaryDespawnVFX();
				CoroutineNextTimer(0.5f, DeactivateBattleBoundaries);
			}
		}

		#region Event

		public void RegisterCompleteEvent(UnityAction callback)
		{
			if (OnCompleteEvent != null)
			{
				OnCompleteEvent.AddListener(callback);
			}
		}

		public void UnregisterCompleteEvent(UnityAction callback)
		{
			if (OnCompleteEvent != null)
			{
				OnCompleteEvent.RemoveListener(callback);
			}
		}

		public void CallCompleteEvent()
		{
			if (OnCompleteEvent != null)
			{
				OnCompleteEvent.Invoke();
			}
		}

		#endregion Event

		/// <summary>
		/// 모든 웨이브에서 생성한 캐릭터 수를 반환합니다.
		/// </summary>
		public int GetSpawnCharacterCount()
		{
			// Sums the planned SpawnCount of each wave, not the number actually spawned.
			int count = 0;
			for (int i = 0; i < Waves.Count; ++i)
			{
				count += Waves[i].SpawnCount;
			}
			return count;
		}

		/// <summary>
		/// 모든 웨이브에서 제거한 캐릭터 수를 반환합니다.
		/// </summary>
		public int GetDespawnedCharacterCount()
		{
			int count = 0;
			for (int i = 0; i < Waves.Count; ++i)
			{
				for (int j = 0; j < Waves[i].Spawners.Length; j++)
				{
					if (Waves[i].Spawners[j].IsDespawned)
					{
						count++;
					}
				}
			}
			return count;
		}

		protected virtual void LogInfo(string format, params object[] args)
		{
			Log.Info(LogTags.CharacterSpawn, StringGetter.ConcatStringWithComma(this.GetHierarchyName(), format), args);
		}
	}
}
