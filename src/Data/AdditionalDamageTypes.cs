namespace ObmeRix.Data
{
    /// <summary>
    /// What an additional damage entry is proportional to. None is 0 and adds nothing.
    /// </summary>
    public enum AdditionalDamageTypes
    {
        None = 0,

        StatOfAttacker,             // 공격자의 능력치 비례
        CurrentLifeOfAttacker,      // 공격자의 현재 생명력 비례
        MaxLifeOfAttacker,          // 공격자의 최대 생명력 비례
        WeaponCategoryOfAttacker,   // 공격자의 장착 무기 범주 비례
    }
}
