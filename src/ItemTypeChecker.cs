/*
 * Extension predicates for item types: whether a type can appear as a world drop, and whether
 * adding it to the inventory takes a bag slot. The two sets differ. ETC is in both, while
 * Consumable, Soulgem and Prayers take bag slots but are not droppable by this check.
 */
namespace ObmeRix
{
    public static class ItemTypeChecker
    {
        /// <summary>
        /// Only Equipment, Potion and ETC are droppable; the listed false cases and any unlisted
        /// type all reach false.
        /// </summary>
        public static bool IsDroppable(this ItemTypes itemType)
        {
            switch (itemType)
            {
                case ItemTypes.Equipment:
                case ItemTypes.Potion:
                case ItemTypes.ETC:
                    return true;

                case ItemTypes.Consumable:
                case ItemTypes.Rune:
                case ItemTypes.Essence:
                case ItemTypes.Soulgem:
                case ItemTypes.Elixir:
                case ItemTypes.Food:
                case ItemTypes.Recipe:
                case ItemTypes.Prayers:
                    return false;
            }
            return false;
        }

        /// 인벤토리에 아이템을 넣을 때 슬롯을 추가하는 타입
        public static bool IsInBagSlot(this ItemTypes itemType)
        {
            // Equipment and Potion do not take a bag slot under this rule, even though they are
            // droppable.
            switch (itemType)
            {
                case ItemTypes.Consumable:
                case ItemTypes.Soulgem:
                case ItemTypes.Prayers:
                case ItemTypes.ETC:
                    return true;
            }
            return false;
        }
    }
}
