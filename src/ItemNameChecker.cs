/*
 * Extension predicates that classify item names by their position in the ItemNames enum. They rely
 * on declaration order: equipment lies below East or above Necronomicon, potions lie strictly
 * between ThinChannel and ElderWeb, and soul gems lie strictly between ElderWeb and Succubus. The
 * boundary names themselves never match. Reordering or inserting enum members moves items between
 * categories.
 */
using BeldeRen;

namespace ObmeRix
{
    public static class ItemNameChecker
    {
        public static bool IsEquipment(this ItemNames itemName)
        {
            // None is excluded explicitly, because it would otherwise fall inside the range below
            // East if declared first.
            if (itemName != ItemNames.None)
            {
                if (itemName < ItemNames.East)
                {
                    return true;
                }
                // Names after Necronomicon are both equipment and legendary, so every legendary
                // passes IsEquipment.
                if (itemName > ItemNames.Necronomicon)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsLegendary(this ItemNames itemName)
        {
            if (itemName != ItemNames.None)
            {
                if (itemName > ItemNames.Necronomicon)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsSoulGem(this ItemNames itemName)
        {
            if (itemName != ItemNames.None)
            {
                // Strict comparisons: ElderWeb and Succubus themselves are not soul gems.
                if (itemName > ItemNames.ElderWeb && itemName < ItemNames.Succubus)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsPotion(this ItemNames itemName)
        {
            if (itemName != ItemNames.None)
            {
                // Example: a name declared right after ThinChannel is a potion, while ElderWeb,
                // which ends the range, is not.
                if (itemName > ItemNames.ThinChannel && itemName < ItemNames.ElderWeb)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
