using System.Collections.Generic;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Orders vitals for the vital detectors. The first vital after sorting is the one a detector
    /// picks. Position is the point distances are measured from, in the XY plane.
    /// </summary>
    public abstract class VitalComparer : IComparer<Vital>
    {
        public Vector3 Position { get; set; }

        public abstract int Compare(Vital x, Vital y);

        protected float GetDistance(Vital vital)
        {
            return Vector2.Distance(Position, vital.position);
        }
    }
}
