/*
 * Enumerates soul gem kinds with implicit sequential values: None is 0, basic kinds run 1 to 11
 * and advanced kinds 12 to 22.
 */
namespace ObmeRix
{
    /// <summary> 영혼의 보석 이름 </summary>
    public enum SoulGemNames
    {
        None = 0,
        StrengthSoulGem,
        IntelligenceSoulGem,
        DexteritySoulGem,
        LifeSoulGem,
        ResourceSoulGem,
        SkillSoulGem,
        ArmorSoulGem,
        ResistanceSoulGem,
        SoulGemOfBasicSkill,
        SoulGemOfCoreSkill,
        SoulGemOfMasterySkill,

        AdvancedStrengthSoulGem,
        /// <summary>
        /// The advanced block swaps Dexterity and Intelligence, so IntelligenceSoulGem (2) plus 11
        /// gives AdvancedDexteritySoulGem (13).
        /// </summary>
        AdvancedDexteritySoulGem,
        AdvancedIntelligenceSoulGem,
        AdvancedLifeSoulGem,
        AdvancedResourceSoulGem,
        AdvancedSkillSoulGem,
        AdvancedArmorSoulGem,
        AdvancedResistanceSoulGem,
        AdvancedSoulGemOfBasicSkill,
        AdvancedSoulGemOfCoreSkill,
        AdvancedSoulGemOfMasterySkill,
    }
}
