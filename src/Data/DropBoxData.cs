using System;

namespace ObmeRix.Data
{
	/// <summary> 상자 드랍 테이블 </summary>
    [Serializable]
	public class DropBoxData : IData<int>
	{
		public int TID;

		/// <summary> 상자 가변 값 종류 </summary>
		public MapObjectNames Name;

		/// <summary> 장비 드랍 확률(%) </summary>
		public float ChanceOfEquipment;

		/// <summary> 포션 획득 확률(%) </summary>
		public float ChanceOfPotion;

		/// <summary> 유물 획득 확률(%) </summary>
		public float ChanceOfRelic;

		/// <summary> 금화 획득 확률(%) </summary>
		public float ChanceOfGold;

		/// <summary> 결정 획득 확률(%) </summary>
		public float ChanceOfMagicStone;

        /// <summary> 열쇠 획득 확률(%) </summary>
        public float ChanceOfKey;

		/// <summary> 금화 획득량 증가 비율(%) </summary>
		public float GoldValueMultiplier;

		/// <summary> 결정 획득량 증가 비율(%) </summary>
		public float MagicStoneValueMultiplier;

		/// <summary> 드랍 시도 횟수 </summary>
		public int DropCount;

        #region Interface Methods

        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            // The key is the integer value of Name, so there is one row per map object.
            TID = BitConvert.Enum32ToInt(Name);
        }

        public void OnLoadData()
        {
        }
        #endregion Interface Methods

		/// <summary>
		/// Every field is a value type, so the clone is fully independent of the original.
		/// </summary>
		public DropBoxData Clone()
		{
			DropBoxData newData = new DropBoxData
			{
				TID = TID,
				Name = Name,
				ChanceOfEquipment = ChanceOfEquipment,
				ChanceOfPotion = ChanceOfPotion,
				ChanceOfRelic = ChanceOfRelic,
				ChanceOfGold = ChanceOfGold,
				ChanceOfMagicStone = ChanceOfMagicStone,
                ChanceOfKey = ChanceOfKey,
				GoldValueMultiplier = GoldValueMultiplier,
				MagicStoneValueMultiplier = MagicStoneValueMultiplier,
				DropCount = DropCount,
			};
			return newData;
		}

        /// <summary>
        /// Maps a drop type to its chance column, in percent as stored in the table (25 means 25%).
        /// Any type not listed reads as a 0% chance. The multipliers and DropCount are not
        /// reachable through this method.
        /// </summary>
        public float GetChance(ItemDropTypes type)
        {
            switch (type)
            {
                case ItemDropTypes.RubyKey:
                    return ChanceOfKey;
                case ItemDropTypes.Relic:
                    return ChanceOfRelic;
                case ItemDropTypes.Potion:
                    return ChanceOfPotion;
                case ItemDropTypes.Equip:
                    return ChanceOfEquipment;
                case ItemDropTypes.MagicStone:
                    return ChanceOfMagicStone;
                case ItemDropTypes.Gold:
                    return ChanceOfGold;
            }
            return 0f;
        }
    }
}
