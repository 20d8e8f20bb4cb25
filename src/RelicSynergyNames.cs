namespace ObmeRix
{
    /// <summary>
    /// The order matches the synergy blocks in SkillNames, where most names prefix two or three
    /// entries, as in Vulnerability and VulnerabilityEnhance. Keep both enums in the same order.
    /// </summary>
    public enum RelicSynergyNames
    {
        None = 0,

        // Sword
        Vulnerability,
        Rapidity,

        // Sword + Ordinary/Rare
        Assassination,

        // Sword + Magic
        Elements,

        // Core Skill
        Balance,

        // Assistance Skill
        Skill,

        // Ultimate Skill
        Strength,

        // Relic
        Luck,

        // Material
        Winter,
        Momentum,
        HolyOil,

        // Enemy
        Punishment,
        Plague,

        // Magic Attribute
        ForlornHope,
        Liberation,
        Beast,
        Talent,
        Satiation,
        Excavation,
        Shatter,

        // Special
        Merchant,

        // Brutal Slash
        Hemophilia,

        // Magician
        MagicalFusion,
        Fury,
        Surveillance,
        Aggression,
        HotBlood,
        MagicRampage,
    }
}
