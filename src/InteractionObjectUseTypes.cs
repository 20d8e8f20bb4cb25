/*
 * Use types numbered by position; Equipment is 1, and the five Reroll members are contiguous, 10
 * to 14.
 */
namespace ObmeRix
{
    public enum InteractionObjectUseTypes
    {
        None,

        Equipment,
        Sundries,
        Accessories,
        Potion,
        Engraving,
        Storage,
        Gamble,
        Runeword,
        EnhanceRuneword,
        RerollRelic,
        RerollFood,
        RerollSkill,
        RerollElixir,
        RerollPrayer,
    }
}
