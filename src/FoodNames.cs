/*
 * Food identifiers numbered by position; None is 0, so a default value reads as None.
 */
namespace ObmeRix
{
    public enum FoodNames
    {
        None,

        MeatSkewer,
        SeafoodSkewer,
        BeastSteak,
        VegetableMilkSoup,
        MeatPie,
        ApplePie,
        AssortedSkewer,
        AdvancedBeastStake,
        AdvancedFishBake,
        FruitPie,
    }
}
