/*
 * Skill upgrade kinds: six enchant elements numbered 1 to 6, then Polishing as 7.
 */
namespace ObmeRix
{
    public enum SkillUpgradeTypes
    {
        None = 0,

        EnchantFire,
        EnchantCold,
        EnchantLightning,
        EnchantPoison,
        EnchantDarkness,
        EnchantHoly,
        
        Polishing,
    }
}
