/*
 * Finishes the event by kills. Each death callback checks whether enough spawners of the current
 * wave have despawned, then either schedules the next wave after IntervalTimePerWave or runs
 * completion and stops spawning.
 */
using BeldeRen;

namespace ObmeRix
{
	/// <summary>
	/// 플레이어가 모든 몬스터를 처치했을 때 이벤트 완료
	/// </summary>
	public class MonsterWaveOfKill : MonsterWave
	{
		protected override void OnDespawnCharacter()
		{
			if (IsCompleted)
			{
				Log.Warning("완료된 이벤트는 캐릭터 스포너의 OnDespawnCharacter 이벤트에 대응하지 않습니다.");
				return;
			}

			if (CheckCurrentWaveCompleted())
			{
				Log.Info("{0} 웨이브의 몬스터가 모두 처치되었습니다.", WaveIndex + 1);

				WaveIndex++;
				if (Waves.Count > WaveIndex)
				{
					CoroutineNextTimer(IntervalTimePerWave, StartSpawn);
				}
				else
				{
					OnCompletionOfAllWaves();
				}
			}
			else
			{
				Log.Info("{0} 웨이브의 몬스터가 모두 처치되지 않았습니다.", WaveIndex + 1);
			}
		}

		/// <summary>
		/// 현재 웨이브가 완료되었나요?
		/// </summary>
		private bool CheckCurrentWaveCompleted()
		{
			CharacterWave wave = Waves[WaveIndex];
			int despawnedCount = 0;
			for (int i = 0; i < wave.Spawners.Length; ++i)
			{
				if (wave.Spawners[i].IsDespawned)
				{
					despawnedCount++;
				}
			}
			// With SpawnCount 4, the fourth despawned spawner makes this true and advances
			// WaveIndex.
			return despawnedCount >= wave.SpawnCount;
		}

		protected override void OnCompletionOfAllWaves()
		{
			base.OnCompletionOfAllWaves();
			StopSpawn();
		}
	}
}
