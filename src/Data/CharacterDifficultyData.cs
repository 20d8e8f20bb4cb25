/*
 * Holds one difficulty-table row keyed by its DifficultyLevels value, with three multipliers that
 * ParseData shifts down by one.
 */
using System;

namespace ObmeRix.Data
{
	/// <summary> 캐릭터 난이도 </summary>
	[Serializable]
	public class CharacterDifficultyData : IData<int>
	{
		/// <summary> 테이블 아이디 </summary>
		public int TID;

        public DifficultyLevels Name;

		/// <summary> 공격력 배율(%) </summary>
		public float PhysicalAttackAmplification;

		/// <summary> 마력 계수 배율(%) </summary>
		public float MagicAttackAmplification;

		/// <summary> 생명력 배율(%) </summary>
		public float LifeAmplification;

        #region Interface Methods

        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);

            // After this step each multiplier is the amount above the base: a stored 1.2 becomes
            // 0.2 and 1 becomes 0. Running ParseData twice would subtract again, and Clone copies
            // the already-shifted values.
            PhysicalAttackAmplification -= 1f;
            MagicAttackAmplification -= 1f;
            LifeAmplification -= 1f;
        }

        public void OnLoadData()
        {
        }
        #endregion Interface Methods

		public CharacterDifficultyData Clone()
		{
			CharacterDifficultyData newData = new CharacterDifficultyData
			{
				TID = TID,
				Name = Name,
				PhysicalAttackAmplification = PhysicalAttackAmplification,
				MagicAttackAmplification = MagicAttackAmplification,
				LifeAmplification = LifeAmplification,
			};
			return newData;
		}
	}
}
