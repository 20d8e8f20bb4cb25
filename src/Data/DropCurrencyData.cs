using System;

namespace ObmeRix.Data
{
	/// <summary> 몬스터 화폐 드랍 </summary>
	[Serializable]
	public class DropCurrencyData : IData<int>
	{
		/// <summary> 몬스터 레벨 </summary>
		public int MonsterLevel;

		/// <summary> 금화 최소 드랍 </summary>
		public int MinGold;

		/// <summary> 금화 최대 드랍 </summary>
		public int MaxGold;

		/// <summary> 결정 최소 드랍 </summary>
		public int MinMagicStone;

		/// <summary> 결정 최대 드랍 </summary>
		public int MaxMagicStone;


        #region Interface Methods

        public int GetKey()
        {
            // Keyed by monster level, so there is one row per level.
            return MonsterLevel;
        }

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }
        #endregion Interface Methods

		public DropCurrencyData Clone()
		{
			DropCurrencyData newData = new DropCurrencyData
			{
				MonsterLevel = MonsterLevel,
				MinGold = MinGold,
				MaxGold = MaxGold,
				MinMagicStone = MinMagicStone,
				MaxMagicStone = MaxMagicStone,
			};
			return newData;
		}

        /// <summary>
        /// Only the upper bounds are exposed here. Any currency other than Gold and MagicStone
        /// gives 0. The minimums are read from the fields directly.
        /// </summary>
        public int GetMaxValue(CurrencyNames currencyName)
        {
            switch (currencyName)
            {
                case CurrencyNames.Gold:
                    return MaxGold;
                case CurrencyNames.MagicStone:
                    return MaxMagicStone;
            }
            return 0;
        }
    }
}
