namespace ObmeRix
{
    public enum EquipmentStatNames
    {
        None = 0,       // 없음

        /// <summary>
        /// None is 0; RequiredStrength through Price are 1 to 5 by position.
        /// </summary>
        RequiredStrength,   // 필요 근력
        RequiredDexterity,  // 필요 교활
        RequiredLevel,      // 필요 레벨

        Durability,     // 내구도
        Price,          // 가격
    }

}
