namespace ObmeRix
{
	/// <summary>
	/// Condition matching an item by category and subcategory.
	/// </summary>
	public class ItemCondition
	{
		/// <summary>
		/// [조건] 아이템 카테고리
		/// </summary>
		public ItemCategories Category;

		/// <summary>
		/// [조건] 아이템 하위 카테고리
		/// </summary>
		public ItemSubCategories SubCategory;
	}
}
