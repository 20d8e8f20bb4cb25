using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Picks vitals among those registered with the VitalManager. A candidate must be alive, on a
    /// layer in TargetMask, not belong to the character with OwnerSID, and lie within MaxDistance
    /// (zero or less means no limit). The subclass's Comparer orders the candidates.
    /// </summary>
    public abstract class IVitalDetector
    {
        public float MaxDistance { get; set; }
        public SID OwnerSID { get; set; }
        public LayerMask TargetMask { get; set; }

        public abstract VitalComparer Comparer { get; }

        public Vital DoDetectVital(Vector3 detectPosition)
        {
            Vital[] vitals = DoDetectVitals(detectPosition);
            return vitals.Length > 0 ? vitals[0] : null;
        }

        /// <summary>
        /// Every candidate in the comparer's order; an empty array, never null, when none qualify.
        /// </summary>
        public Vital[] DoDetectVitals(Vector3 detectPosition)
        {
            List<Vital> result = new List<Vital>();
            IReadOnlyList<Vital> vitals = Singleton<VitalManager>.Instance.Vitals;

            for (int i = 0; i < vitals.Count; i++)
            {
                Vital vital = vitals[i];

                if (!vital.IsAlive)
                {
                    continue;
                }

                if (vital.Owner != null && vital.Owner.SID == OwnerSID)
                {
                    continue;
                }

                if (!TSLayerEx.IsInMask(vital.Layer, TargetMask))
                {
                    continue;
                }

                // XY distance only, as in the character detectors.
                if (MaxDistance > 0f && Vector2.Distance(detectPosition, vital.position) > MaxDistance)
                {
                    continue;
                }

                result.Add(vital);
            }

            VitalComparer comparer = Comparer;
            comparer.Position = detectPosition;
            result.Sort(comparer);

            return result.ToArray();
        }
    }
}
