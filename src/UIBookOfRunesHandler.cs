/*
 * Decides whether the selected profile can craft a runeword. The runeword data must be valid and
 * list combination runes, a profile must be selected, the profile must hold every listed rune, and
 * the currency check must pass. The checks run in that order, and the first failure returns false.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;

namespace ObmeRix
{
    public class UIBookOfRunesHandler
    {
        public bool CheckCrafting(RunewordData runewordData)
        {
            if (runewordData.IsValid() == false)
            {
                return false;
            }

            if (runewordData.CombinationRunes.IsValidArray() == false)
            {
                return false;
            }

            VProfile profile = GameApp.GetSelectedProfile();

            if (profile == null)
            {
                return false;
            }

            for (int i = 0; i < runewordData.CombinationRunes.Length; i++)
            {
                if (profile.Rune.Contains(runewordData.CombinationRunes[i]) == false)
                {
                    return false;
                }
            }

            // The currency call comes last, so it is attempted only after every rune check has
            // passed.
            if (profile.Currency.TryUse(runewordData.Currency, runewordData.Price) == false)
            {
                return false;
            }

            return true;
        }
    }
}
