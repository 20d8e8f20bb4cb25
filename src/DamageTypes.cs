namespace ObmeRix
{
    /// <summary>
    /// None is 0. Each over-time element sits 6 above its direct element: Fire 4 gives FireOverTime
    /// 10, and Holy 9 gives HolyOverTime 15. BleedOverTime 16 and HealOverTime 17 have no direct
    /// counterpart. Inserting a direct element changes that offset.
    /// </summary>
    public enum DamageTypes
    {
        /// <summary>없음</summary>
        None = 0,

        // General

        /// <summary>[일반 피해] 물리적 피해</summary>
        Physical,

        /// <summary>[일반 피해] 붙잡은 피해</summary>
        Grab,

        /// <summary>[일반 피해] 마법적 피해</summary>
        Magical,

        /// <summary>[일반 피해] 화염</summary>
        Fire,

        /// <summary>[일반 피해] 냉기</summary>
        Cold,

        /// <summary>[일반 피해] 번개</summary>
        Lightning,

        /// <summary>[일반 피해] 독</summary>
        Poison,

        /// <summary>[일반 피해] 암흑</summary>
        Darkness,

        /// <summary>[일반 피해] 신성</summary>
        Holy,


        // OverTime


        /// <summary>[지속 피해] 화염</summary>
        FireOverTime,

        /// <summary>[지속 피해] 냉기</summary>
        ColdOverTime,

        /// <summary>[지속 피해] 번개</summary>
        LightningOverTime,

        /// <summary>[지속 피해] 독</summary>
        PoisonOverTime,

        /// <summary>[지속 피해] 암흑</summary>
        DarknessOverTime,

        /// <summary>[지속 피해] 신성</summary>
        HolyOverTime,

        /// <summary>[지속 피해] 출혈</summary>
        BleedOverTime,

        /// <summary>[지속 회복] 치유</summary>
        HealOverTime,


        /// <summary>처형</summary>
        Execution,


        /// <summary>[회복] 치유</summary>
        Heal,

        /// <summary>회복(게임 정책 결정 바람)</summary>
        Restore,

        Charge,

        /// <summary>[정확히] 쿨타임 감소량</summary>
        CooldownTimeReduction,

        PhysicalOverTime,
        Electric,
        ElectricOverTime,
        PercentHp,
    }
}
