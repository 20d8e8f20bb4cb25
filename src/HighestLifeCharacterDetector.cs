/*
 * Picks the monster with the most CurrentLife. It considers only monsters that are alive, are not
 * the owner, match TargetMask and, when MaxDistance is positive, are within range. The array query
 * returns null.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class HighestLifeCharacterDetector : ICharacterDetector
    {
        public override TSCharacter DoDetectCharacter(Vector3 detectPosition)
        {
            // Starting at zero lets any living candidate win the first comparison, and on equal
            // life the earlier index is kept.
            float maxLife = 0;
            float distance;
            TSCharacter character;
            TSCharacter result = null;

            for (int i = 0; i < Singleton<CharacterManager>.Instance.MonsterCount; i++)
            {
                character = Singleton<CharacterManager>.Instance.FindMonster(i);

                if (character.SID == OwnerSID)
                {
                    continue;
                }

                if (character.CurrentLife == 0)
                {
                    continue;
                }

                if (!TSLayerEx.IsInMask(character.Layer, TargetMask))
                {
                    continue;
                }

                // Distance here only feeds the range cut below, measured in x and y because the
                // position is converted to Vector2.
                distance = Vector2.Distance(detectPosition, character.position);

                if (MaxDistance > 0f && distance > MaxDistance)
                {
                    continue;
                }

                if (character.CurrentLife > maxLife)
                {
                    maxLife = character.CurrentLife;
                    result = character;
                }
            }

            return result;
        }

        public override TSCharacter[] DoDetectCharacters(Vector3 detectPosition)
        {
            return null;
        }
    }
}
