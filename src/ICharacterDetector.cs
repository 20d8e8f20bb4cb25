/*
 * Base for detectors that choose one or several characters around a point, using the range, owner
 * and mask settings held here.
 */
using UnityEngine;

namespace ObmeRix
{
    public abstract class ICharacterDetector
    {
        public float MaxDistance { get; set; }
        public SID OwnerSID { get; set; }
        public LayerMask TargetMask { get; set; }

        public abstract TSCharacter DoDetectCharacter(Vector3 detectPosition);
        public abstract TSCharacter[] DoDetectCharacters(Vector3 detectPosition);
    }
}
