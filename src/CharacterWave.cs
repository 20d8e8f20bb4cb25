/*
 * Holds the spawner list and counts for one wave, which MonsterWave reads on each spawn pass. The
 * constructor derives the total count from the array. TryValidate strips null entries and checks
 * that enough spawners are flagged for elite spawning. TryShuffle replaces Spawners with a
 * shuffled copy built through a reused deck.
 */
using System;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	/// <summary>
	/// 몬스터 웨이브
	/// </summary>
	[Serializable]
	public class CharacterWave
	{
		/// <summary>
		/// 캐릭터 스포너
		/// </summary>
		public CharacterSpawner[] Spawners;

		/// <summary>
		/// 한 번에 동시에 생성할 개체 수
		/// </summary>
		public int SpawnCountAtOnce = 1;

		/// <summary>
		/// 모든 캐릭터 생성 수
		/// </summary>
		public int SpawnCount;

		/// <summary>
		/// 정예 생성 수
		/// </summary>
		public int SpawnEliteCount;

		/// <summary>
		/// 다음 웨이브까지의 간격
		/// </summary>
		public float IntervalTime;

		/// <summary>
		/// 생성할 캐릭터를 셔플하여 생성할지 여부
		/// </summary>
		public bool UseShuffle;

		/// <summary>
		/// Created on the first shuffle and cleared on later ones, so repeated StartSpawn calls
		/// reuse one deck.
		/// </summary>
		private Deck<CharacterSpawner> _deck;

		public CharacterWave(CharacterSpawner[] spawners)
		{
			this.Spawners = spawners;
			// One character per spawner by default, so three spawners give SpawnCount 3.
			this.SpawnCount = spawners.Length;
			this.SpawnCountAtOnce = 1;
			this.SpawnEliteCount = 0;
			this.IntervalTime = 1f;

			TryValidate();
		}

		public bool TryValidate()
		{
			Spawners = DataValidator.RemoveNull(Spawners);

			if (SpawnEliteCount > 0)
			{
				if (Spawners == null)
				{
					Log.Error("캐릭터 스포너가 설정되지 않았습니다.");
					return false;
				}

				if (Spawners.Length < SpawnEliteCount)
				{
					Log.Error("생성할 정예의 수보다 캐릭터 스포너의 개수가 부족합니다.");
					return false;
				}

				int eliteCount = 0;
				for (int i = 0; i < Spawners.Length; i++)
				{
					if (Spawners[i].UseEliteSpawn)
					{
						eliteCount++;
					}
				}
				// The length check alone is not enough: with SpawnEliteCount 2 and three spawners
				// of which only one has UseEliteSpawn, the length check passes but this one fails.
				if (eliteCount < SpawnEliteCount)
				{
					Log.Error("생성할 정예의 수보다 캐릭터 스포너의 개수가 부족합니다.");
					return false;
				}
			}
			return true;
		}

		public void SetSpawners(CharacterSpawner[] spawners)
		{
			this.Spawners = spawners;

			for (int i = 0; i < Spawners.Length; i++)
			{
				Spawners[i].CustomSpawn = true;
			}
		}

		public void ResetSpawners()
		{
			this.Spawners = null;
		}

		public bool TryShuffle()
		{
			if (UseShuffle)
			{
				if (Spawners.Length > 1)
				{
					if (_deck == null)
					{
						_deck = new Deck<CharacterSpawner>();
					}
					else
					{
						_deck.Clear();
					}
					_deck.Set(Spawners);
					_deck.Shuffle();
					this.Spawners = _deck.ToArray();
					return true;
				}
			}
			return false;
		}
	}
}
