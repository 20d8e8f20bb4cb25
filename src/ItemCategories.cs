/*
 * Item categories numbered by position; None is 0, Sword 1, Helmet 5, Accessories 10, Essence 16.
 */
namespace ObmeRix
{
    public enum ItemCategories
    {
        None,

        //< 무기
        Sword,
        Axe,
        Blunt,
        Talisman,

        //< 방어구
        Helmet,
        Armor,
        Belt,
        Gloves,
        Boots,

        //< 액세서리
        Accessories,

        //< 등록 불가
        Quest,
        SoulGem,
        CraftingMaterial,
        Refill,

        //< 사용 불가
        Awl,

        // 정수
        Essence,

        /// <summary>
        /// GreatSword (17) and ThrustSword (18) fall outside the Sword to Talisman range (1 to 4).
        /// </summary>
        GreatSword,
        ThrustSword,
        Shield,
        OneSetOfClothes,
        CloakOfFurs,
        WarArmor,
        MightyArmor,
    }
}
