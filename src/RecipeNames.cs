namespace ObmeRix
{
    // 레시피 이름
    public enum RecipeNames
    {
        /// <summary>
        /// Blank lines only group the list, so ElixirOfVampire is 18, not 21. It shares its name,
        /// but not its value (194), with PassiveNames.ElixirOfVampire.
        /// </summary>
        None = 0,
        MeatSkewer,               // 고기 꼬치
        SeafoodSkewer,            // 해산물 꼬치
        BeastSteak,               // 짐승 스테이크
        VegetableMilkSoup,        // 채소 우유 수프
        MeatPie,                  // 고기 파이
        ApplePie,                 // 사과 파이

        AssortedSkewer,           // 푸짐한 꼬치
        AdvancedBeastStake,       // 고급 짐승 스테이크
        AdvancedFishBake,         // 고급 생선 구이
        FruitPie,                 // 과일 파이

        ElixirOfWill,             // 의지의 영약
        ElixirOfThrift,           // 검약의 영약
        ElixirOfAbundance,        // 풍요의 영약
        ElixirOfArmor,            // 무갑의 영약
        ElixirOfBeast,            // 맹수의 영약
        ElixirOfMagic,            // 신비의 영약
        ElixirOfOnslaught,        // 강습의 영약

        ElixirOfVampire,          // 흡혈의 영약
    }
}
