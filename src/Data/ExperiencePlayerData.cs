/*
 * Holds the experience needed for the next level at each player level, keyed directly by Level
 * because ParseData changes nothing.
 */
using System;

namespace ObmeRix.Data
{
	/// <summary> 플레이어 경험치 </summary>
	[Serializable]
	public class ExperiencePlayerData : IData<int>
	{
		/// <summary> 레벨(ix_i_player_level) </summary>
		public int Level;

		/// <summary> 다음 레벨 경험치 </summary>
		public int NextExperience;


        #region Interface Methods

        public int GetKey()
        {
            // Unlike the enum-keyed tables, the key is the loaded Level value itself, so lookup
            // needs no parsing step.
            return Level;
        }

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }
        #endregion Interface Methods

		public ExperiencePlayerData Clone()
		{
			ExperiencePlayerData newData = new ExperiencePlayerData
			{
				Level = Level,
				NextExperience = NextExperience,
			};
			return newData;
		}
	}
}
