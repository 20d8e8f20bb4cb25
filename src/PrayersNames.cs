/*
 * Lists 28 prayer names valued 1 to 28 after None at zero, written in seven blocks of four.
 */
namespace ObmeRix
{
    // 소울 프레이어스
    public enum PrayersNames
    {
        None = 0,
        PrayersOfVulnerability,
        PrayersOfRapidity,
        PrayersOfAssassination,
        PrayersOfElements,

        /// <summary>
        /// Blank lines don't restart numbering, so this block starts at 5.
        /// </summary>
        PrayersOfBalance,
        PrayersOfSkill,
        PrayersOfStrength,
        PrayersOfLuck,

        PrayersOfWinter,
        PrayersOfMomentum,
        PrayersOfHolyOil,
        PrayersOfPunishment,

        PrayersOfPlague,
        PrayersOfLiberation,
        PrayersOfSatiation,
        PrayersOfForlornHope,

        PrayersOfTalent,
        PrayersOfBeast,
        PrayersOfHemophilia,
        PrayersOfExcavation,

        PrayersOfShatter,
        PrayersOfMerchant,
        PrayersOfMagicalFusion,
        PrayersOfFury,

        PrayersOfSurveillance,
        PrayersOfAggression,
        PrayersOfHotBlood,
        /// <summary>
        /// Adding a member above this one shifts every later value.
        /// </summary>
        PrayersOfMagicRampage,
    }
}
