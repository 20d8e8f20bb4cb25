namespace ObmeRix
{

    /// <summary>
    /// 상태 효과 타입
    /// </summary>
    public enum StateEffects
    {
        /// <summary>
        /// The grouping comments are not seen by the compiler. All effects count up from None in
        /// one sequence, so inserting anywhere, even inside a group, shifts every later effect,
        /// including Barrier and Elite.
        /// </summary>
        None = 0,

        // CC 효과
        Slow,       // 둔화
        Vulnerable, // 취약
        EnhancedVulnerable, // 강화된 취약
        Weak,       // 나약
        Dazed,      // 멍함
        Paralysis,  // 마비
        Stun,       // 기절(뇌진탕)
        Grab,       // 붙잡음
        Snare,      // 속박

        // 도트 효과
        Burning,    // 화상
        Chilled,    // 냉기
        Freeze,     // 빙결

        Jolted,         // 명중
        ElectricShock,  // 전기 충격
        Bleeding,       // 출혈
        Poisoning,      // 중독

        Rampage,        // 격노
        DamageOverTime, // 지속 피해 :: [Dot, 디버프]

        HealingEffect,  // 회복 효과

        Barrier,        // 보호막

        Incapacitated,  // 무력화

        Elite,          // 정예(적에게만 쓸 수 있음)
    }
}
