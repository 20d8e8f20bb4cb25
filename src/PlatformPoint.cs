/*
 * Waypoint state that MovingPlatform writes: order index, onward direction, stop time and captured
 * position.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class PlatformPoint : XBehaviour
    {
        public int Index;
        public MoveDirections Direction;
        public float StopDuration;
        public Vector3 InitPosition;
    }
}
