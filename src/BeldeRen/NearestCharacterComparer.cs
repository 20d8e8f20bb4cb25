using System.Collections.Generic;
using ObmeRix;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Orders characters by their XY distance from Position, nearest first. Position has to be set
    /// before sorting.
    /// </summary>
    public class NearestCharacterComparer : IComparer<TSCharacter>
    {
        public Vector3 Position { get; set; }

        public int Compare(TSCharacter x, TSCharacter y)
        {
            float distanceX = Vector2.Distance(Position, x.position);
            float distanceY = Vector2.Distance(Position, y.position);
            return distanceX.CompareTo(distanceY);
        }
    }
}
