using System;

namespace ObmeRix.Data
{
	/// <summary> 몬스터 경험치 </summary>
	[Serializable]
	public class ExperienceMonsterData : IData<int>
	{
		/// <summary> 보물 클래스(ix_di_monster_classification) </summary>
		public int TreasureClass;

		/// <summary> 일반 몬스터 드랍 경험치 </summary>
		public int DropMonsterExp;

		/// <summary> 엘리트 몬스터 드랍 경험치 </summary>
		public int DropEliteExp;

		/// <summary> 네임드 몬스터 드랍 경험치 </summary>
		public int DropBossExp;


        /// <summary>
        /// Keyed by treasure class, so there is one row per class. Experience for normal, elite and
        /// named monsters sits in separate columns of that row.
        /// </summary>
        public int GetKey()
        {
            return TreasureClass;
        }

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }
		public ExperienceMonsterData Clone()
		{
			ExperienceMonsterData newData = new ExperienceMonsterData
			{
				TreasureClass = TreasureClass,
				DropMonsterExp = DropMonsterExp,
				DropEliteExp = DropEliteExp,
				DropBossExp = DropBossExp,
			};
			return newData;
		}
	}
}
