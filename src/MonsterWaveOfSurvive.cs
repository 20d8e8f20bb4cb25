using System.Collections;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	/// <summary>
	/// 일정 시간 동안 생존했을 때 이벤트 완료
	/// </summary>
	public class MonsterWaveOfSurvive : MonsterWave
	{
		/// <summary>
		/// 이벤트 완료에 필요한 생존 시간
		/// </summary>
		public float SurviveDuration = 45;

		/// <summary>
		/// 생성할 몬스터를 무작위로 생성할 지 여부
		/// </summary>
		public bool UseShuffle;

		/// <summary>
		/// Seconds left until completion.
		/// </summary>
		private float LastTime { get; set; }

		private readonly Deck<CharacterWave> _waveDeck = new Deck<CharacterWave>();

		public override void Deactivate()
		{
			base.Deactivate();

			// 몬스터 생성이 잘못 된 경우가 아니라면 Waves 은 Deactivate 호출하지 않음을 가정함
			SetActive(false);
		}

		protected override IEnumerator ProcessSpawn()
		{
			if (FirstWaveStartDelayTime > 0f)
			{
				yield return new WaitForSeconds(FirstWaveStartDelayTime);
			}

			IList<CharacterWave> waveOrder = Waves;
			if (UseShuffle)
			{
				// Spawning walks the shuffled deck when UseShuffle is set.
				_waveDeck.Set(Waves);
				_waveDeck.Shuffle();
				waveOrder = _waveDeck.deck;
			}

			LastTime = SurviveDuration;
			WaveIndex = 0;

			float elapsedTime = 0;
			float elapsedTimeForInterval = 0;

			// Assumes at least one wave exists.
			var currentWave = waveOrder[WaveIndex];
			int spawnCount = currentWave.SpawnCountAtOnce;

			while (LastTime > 0)
			{
				// A new wave batch fires every IntervalTimePerWave seconds, cycling back to the
				// first wave after the last.
				if (elapsedTimeForInterval >= IntervalTimePerWave)
				{
					for (int j = 0; j < currentWave.Spawners.Length; j++)
					{
						if (currentWave.Spawners[j].DetermineSpawn())
						{
							currentWave.Spawners[j].StartSpawn();

							// 한번에 여러 마리를 생성할 수 있으면 한번에 여러마리를 생성하고 대기합니다.
							spawnCount--;
							if (spawnCount <= 0)
							{
								spawnCount = currentWave.SpawnCountAtOnce;
								// This wait is not counted in elapsedTime, so spawn pauses extend
								// the total survive time.
								yield return new WaitForSeconds(currentWave.IntervalTime);
							}
						}
					}

					WaveIndex++;
					if (WaveIndex >= Waves.Count)
					{
						WaveIndex = 0;
					}
					currentWave = waveOrder[WaveIndex];
					elapsedTimeForInterval = 0;
				}

				yield return new WaitForEndOfFrame();
				elapsedTime += Time.deltaTime;
				elapsedTimeForInterval += Time.deltaTime;
				// Example: SurviveDuration 45 ends after about 45 s of frames outside spawn waits.
				LastTime = SurviveDuration - elapsedTime;
			}

			StopSpawn();

			// 완료 시 몬스터를 모두 제거합니다.
			OnCompletionOfAllWaves();
		}

		protected override void OnCompletionOfAllWaves()
		{
			base.OnCompletionOfAllWaves();

			// Despawns every spawner's character on completion, so the survivors vanish.
			for (int i = 0; i < Waves.Count; i++)
			{
				for (int j = 0; j < Waves[i].Spawners.Length; j++)
				{
					Waves[i].Spawners[j].DespawnCharacter();
				}
			}
		}
	}
}
