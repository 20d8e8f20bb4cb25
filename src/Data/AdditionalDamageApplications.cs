namespace ObmeRix.Data
{
    /// <summary>
    /// How an additional damage entry is applied. Attack is 0 and is the field default.
    /// </summary>
    public enum AdditionalDamageApplications
    {
        Attack = 0,     // 공격력에 더함
        Fixed,          // 고정 피해로 더함
        Multilplier,    // 피해량 배율로 더함
    }
}
