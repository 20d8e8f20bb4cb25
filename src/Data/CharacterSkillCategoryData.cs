/*
 * Holds one skill-category row keyed by its SkillCategories value.
 */
using System;

namespace ObmeRix.Data
{
	/// <summary> 캐릭터 스킬 분류 </summary>
	[Serializable]
	public class CharacterSkillCategoryData : IData<int>
	{
		public int TID;
		public SkillCategories Category;
		/// <summary>
		/// SkillData.Clone reads this through JsonDataManager.FindSkillCategoryDataClone, so cloned
		/// skills take their required point from their category row.
		/// </summary>
		public int RequiredPoint;

        #region Interface Methods

        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            // Any loaded TID is replaced by the converted Category.
            TID = BitConvert.Enum32ToInt(Category);
        }

        public void OnLoadData()
        {
        }
        #endregion Interface Methods

		public CharacterSkillCategoryData Clone()
		{
			CharacterSkillCategoryData newData = new CharacterSkillCategoryData
			{
				TID = TID,
				Category = Category,
				RequiredPoint = RequiredPoint
			};
			return newData;
		}
	}
}
