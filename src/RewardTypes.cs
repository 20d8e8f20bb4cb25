/*
 * Reward kinds, each basic type followed by its advanced counterpart, numbered from 1.
 */
namespace ObmeRix
{
    public enum RewardTypes
    {
        None = 0,
        
        SoulGem,
        AdvancedSoulGem,
        
        Relic,
        AdvancedRelic,
        
        Currency,
        AdvancedCurrency,
    }
}
