namespace ObmeRix
{
    /// <summary>
    /// 스프라이트를 보여주는 부위 종류
    /// </summary>
    public enum CharacterRendererParts
    {
        /// <summary>
        /// Base is 0; Body, Weapon1, Weapon2, Armor and Head follow as 1 to 5.
        /// </summary>
        Base = 0,
        Body,
        Weapon1,
        Weapon2,
        Armor,
        Head,
    }
}
