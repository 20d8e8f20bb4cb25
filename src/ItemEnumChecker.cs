/*
 * Extension predicates that group item categories into weapons, armor and accessories. Each method
 * compares against an explicit list of categories, and unlisted categories return false
 * everywhere.
 */
using BeldeRen;

namespace ObmeRix
{
    public static class ItemEnumChecker
    {
        //================================================
        // Item Category
        public static bool IsWeapon(this ItemCategories key)
        {
            // Weapons are the three sword categories; IsMeleeWeapon checks the same three.
            if (key == ItemCategories.Sword ||
                key == ItemCategories.GreatSword ||
                key == ItemCategories.ThrustSword)
            {
                return true;
            }
            return false;
        }

        public static bool IsMeleeWeapon(this ItemCategories key)
        {
            if (key == ItemCategories.Sword ||
                key == ItemCategories.GreatSword ||
                key == ItemCategories.ThrustSword)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for every category, so no category currently counts as a ranged weapon.
        /// </summary>
        public static bool IsRangeWeapon(this ItemCategories key)
        {
            return false;
        }

        public static bool IsArmor(this ItemCategories key)
        {
            // Shield counts as armor here, not as a weapon.
            if (key == ItemCategories.Shield ||
                key == ItemCategories.OneSetOfClothes ||
                key == ItemCategories.WarArmor ||
                key == ItemCategories.MightyArmor ||
                key == ItemCategories.CloakOfFurs)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the single Accessories category matches.
        /// </summary>
        public static bool IsAccessories(this ItemCategories key)
        {
            if (key == ItemCategories.Accessories)
            {
                return true;
            }
            return false;
        }
    }
}
