namespace ObmeRix
{
    public enum ElixirNames
    {
        None,
        /// <summary>
        /// None is 0; ElixirOfWill through ElixirOfVampire are 1 to 8.
        /// </summary>
        ElixirOfWill,   // 의지의 영약
        ElixirOfThrift, // 검소의 영약
        ElixirOfAbundance, // 풍부의 영약
        ElixirOfArmor,  // 방어구의 영약
        ElixirOfBeast,  // 야수의 영약
        ElixirOfMagic,  // 마법의 영약
        ElixirOfOnslaught, // 맹습의 영약
        ElixirOfVampire // 흡혈의 영약
    }
}
