/*
 * Extension predicates on character names. IsPlayer and IsElite look the name up in the JSON
 * character data and test its camp or grade. CheckDevelopPlayerCharacter tests against a fixed
 * list and does no lookup.
 */
using BeldeRen;

namespace ObmeRix
{
    public static class CharacterNameChecker
    {
        /// <summary>
        /// Player 캐릭터인가?
        /// </summary>
        public static bool IsPlayer(this CharacterNames characterName)
        {
            // A name with no valid character data counts as not a player, the same as a valid
            // non-player entry.
            var jsonData = Data.JsonDataManager.FindCharacterDataClone(characterName);
            if (jsonData.IsValid())
            {
                if (jsonData.Camp == CharacterCamps.Player)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsElite(this CharacterNames characterName)
        {
            // A lookup runs on every call, and a name without valid data reports false.
            var jsonData = Data.JsonDataManager.FindCharacterDataClone(characterName);
            if (jsonData.IsValid())
            {
                if (jsonData.Grade == MonsterGrades.Elite)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches only the two listed player characters, without consulting character data, so
        /// data changes do not affect the result.
        /// </summary>
        public static bool CheckDevelopPlayerCharacter(this CharacterNames key)
        {
            switch (key)
            {
                case CharacterNames.PlayerSwordsman:
                case CharacterNames.PlayerFootman:
                    return true;
            }
            return false;
        }

    }
}
