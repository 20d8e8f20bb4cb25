/*
 * Holds one row of physical attack, magic attack and life rates per style, keyed by a
 * CharacterStyles value, the same enum type as CharacterData.Style.
 */
using System;

namespace ObmeRix.Data
{
	/// <summary> 캐릭터 몬스터 종류 </summary>
	[Serializable]
	public class CharacterStyleData : IData<int>
	{
		public int TID;

        public CharacterStyles Style;

		/// <summary> 공격력 비율 </summary>
		public float PhysicalAttackRate;

		/// <summary> 주문력 비율 </summary>
		public float MagicAttackRate;

		/// <summary> 생명력 비율 </summary>
		public float LifeRate;

        #region Interface Methods

        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            // The key comes from Style, so a TID loaded from the source is overwritten and rows
            // sharing a Style share a key.
            TID = BitConvert.Enum32ToInt(Style);
        }

        public void OnLoadData()
        {
        }
        #endregion Interface Methods

		public CharacterStyleData Clone()
		{
			CharacterStyleData newData = new CharacterStyleData
			{
				TID = TID,
				Style = Style,
				PhysicalAttackRate = PhysicalAttackRate,
				MagicAttackRate = MagicAttackRate,
				LifeRate = LifeRate,
			};
			return newData;
		}
	}
}
