namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Item sub categories as the runeword crafting panel compares them.
    /// </summary>
    public static class SubCategoryTypes
    {
        /// <summary>
        /// A runeword that is not bound to one sub category.
        /// </summary>
        public const ItemSubCategories None = ItemSubCategories.None;
    }
}
