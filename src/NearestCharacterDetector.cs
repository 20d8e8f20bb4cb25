/*
 * Finds monsters near a point, skipping the owner, dead monsters, those outside TargetMask and,
 * with a positive MaxDistance, those out of range. DoDetectCharacter keeps a running minimum and
 * returns the single nearest monster, or null when none qualify. DoDetectCharacters collects every
 * monster that passes the filters, sorts the list with a NearestCharacterComparer given the detect
 * position, and returns it as an array that is empty when nothing passes.
 */
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class NearestCharacterDetector : ICharacterDetector
    {
        public override TSCharacter DoDetectCharacter(Vector3 detectPosition)
        {
            // Starting at float.MaxValue lets the first candidate win, and on equal distances the
            // earlier index is kept.
            float minDistance = float.MaxValue;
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

                distance = Vector2.Distance(detectPosition, character.position);

                // A MaxDistance of zero or below disables this range check.
                if (MaxDistance > 0f && distance > MaxDistance)
                {
                    continue;
                }

                if (distance < minDistance)
                {
                    minDistance = distance;
                    result = character;
                }
            }

            return result;
        }

        public override TSCharacter[] DoDetectCharacters(Vector3 detectPosition)
        {
            float distance;

            TSCharacter character;
            List<TSCharacter> result = new List<TSCharacter>();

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

                distance = Vector2.Distance(detectPosition, character.position);

                // Uses the same range rule as the single-target search, so both methods admit the
                // same distances.
                if (MaxDistance > 0f && distance > MaxDistance)
                {
                    continue;
                }

                result.Add(character);
            }

            // Position is set before Sort so that the comparer has the detect position to order
            // the characters against.
            NearestCharacterComparer comparer = new NearestCharacterComparer();
            comparer.Position = detectPosition;
            result.Sort(comparer);

            return result.ToArray();
        }
    }
}
