/*
 * Picks the living monster farthest from a point. It skips the owner, monsters outside TargetMask
 * and, when MaxDistance is positive, any monster beyond that range. The multi-target query returns
 * null.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class FarthestCharacterDetector : ICharacterDetector
    {
        public override TSCharacter DoDetectCharacter(Vector3 detectPosition)
        {
            // Starting at zero with a strict greater-than means a candidate exactly on the detect
            // position is never chosen, and on equal distances the earlier index is kept.
            float maxDistance = 0;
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

                if (character.MyVital.CurrentLife == 0)
                {
                    continue;
                }

                if (!TSLayerEx.IsInMask(character.Layer, TargetMask))
                {
                    continue;
                }

                // Passing the position as a Vector2 drops z, so only x and y distance counts.
                distance = Vector2.Distance(detectPosition, character.position);

                // A MaxDistance of zero or below turns the range limit off.
                if (MaxDistance > 0f && distance > MaxDistance)
                {
                    continue;
                }

                if (distance > maxDistance)
                {
                    maxDistance = distance;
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
