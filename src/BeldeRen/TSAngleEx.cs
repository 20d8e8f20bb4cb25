using UnityEngine;

namespace BeldeRen
{
    public static class TSAngleEx
    {
        /// <summary>
        /// Angle in degrees of the direction from one point to another on the x-y plane,
        /// counter-clockwise from +x: -180..180, or 0..360 when is360 is true.
        /// </summary>
        public static float ToAngle(Vector3 from, Vector3 to, bool is360)
        {
            float angle = ((Vector2)from).ToAngle(to);
            if (is360 && angle < 0f)
            {
                angle += 360f;
            }
            return angle;
        }
    }
}
