namespace ObmeRix
{
    // 포션 이름
    public enum PotionNames
    {
        /// <summary>
        /// Values run from Cracked (1) to Perfect (10) in listed order. Adding a tier in the middle
        /// renumbers every potion after it.
        /// </summary>
        None = 0,
        CrackedHealingPotion,       // 금이 간 치유물약
        LowQualityHealingPotion,    // 조약한 치유물약
        CrudeHealingPotion,         // 원시적인 치유물약
        MinorHealingPotion,         // 하급 치유물약
        ModerateHealingPotion,      // 중급 치유물약
        SuperiorHealingPotion,      // 고급 치유물약
        GreaterHealingPotion,       // 상급 치유물약
        MajorHealingPotion,         // 최상급 치유물약
        MasterHealingPotion,        // 명인급 치유물약
        PerfectHealingPotion,       // 완벽한 치유물약
    }
}
