using System;

namespace ObmeRix.Data
{
	/// <summary> 캐릭터 능력치</summary>
	[Serializable]
	public class CharacterStatData : IData<int>
	{
		/// <summary> 캐릭터 ID </summary>
		public int TID;

		/// <summary> 물리 공격력 </summary>
		public int Physical;

		/// <summary> 마법 계수 </summary>
		public int Magical;

		/// <summary> 생명력 </summary>
		public int Life;

        #region Interface Methods

        public int GetKey()
        {
            return TID;
        }

        /// <summary>
        /// Nothing to parse. TID comes straight from the table and is not derived from an enum name
        /// as in most records here.
        /// </summary>
        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }
        #endregion Interface Methods

		public CharacterStatData Clone()
		{
			CharacterStatData newData = new CharacterStatData
			{
				TID = TID,
				Physical = Physical,
				Magical = Magical,
				Life = Life,
			};
			return newData;
		}
	}
}
