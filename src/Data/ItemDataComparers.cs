/*
 * Two comparers that order ItemData ascending, one by Level and one by the SubCategory enum's
 * underlying value, for use with sorting APIs that take an IComparer.
 */
using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix.Data
{
    public class ItemLevelComparer : IComparer<ItemData>
    {
        public int Compare(ItemData a, ItemData b)
        {
            // If either item fails DataValidator.IsValid, the pair is reported as equal (0).
            // Invalid items therefore keep no defined position relative to the others.
            if (DataValidator.IsValid(a) && DataValidator.IsValid(b))
            {
                if (a.Level < b.Level)
                {
                    return -1;
                }

                if (a.Level > b.Level)
                {
                    return 1;
                }
            }
            return 0;
        }
    }

    public class ItemSubCategoryComparer : IComparer<ItemData>
    {
        public int Compare(ItemData a, ItemData b)
        {
            if (DataValidator.IsValid(a) && DataValidator.IsValid(b))
            {
                // Enum comparison here uses the declaration values of ItemSubCategories, so
                // reordering that enum changes the sort order.
                if (a.SubCategory < b.SubCategory)
                {
                    return -1;
                }

                if (a.SubCategory > b.SubCategory)
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
