using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Vector helpers. The Apply* methods return a copy with one component replaced, and FlipX
    /// returns a copy mirrored on the x axis.
    /// </summary>
    public static class TSVectorEx
    {
        #region Apply

        public static Vector2 ApplyX(this Vector2 vector, float x)
        {
            return new Vector2(x, vector.y);
        }

        public static Vector2 ApplyY(this Vector2 vector, float y)
        {
            return new Vector2(vector.x, y);
        }

        public static Vector3 ApplyX(this Vector3 vector, float x)
        {
            return new Vector3(x, vector.y, vector.z);
        }

        public static Vector3 ApplyY(this Vector3 vector, float y)
        {
            return new Vector3(vector.x, y, vector.z);
        }

        #endregion

        #region Flip

        public static Vector2 FlipX(this Vector2 vector)
        {
            return new Vector2(-vector.x, vector.y);
        }

        public static Vector3 FlipX(this Vector3 vector)
        {
            return new Vector3(-vector.x, vector.y, vector.z);
        }

        #endregion

        #region Compare

        public static bool IsZero(this Vector2 vector)
        {
            return TSValueEx.IsZero(vector.x) && TSValueEx.IsZero(vector.y);
        }

        public static bool IsZero(this Vector3 vector)
        {
            return TSValueEx.IsZero(vector.x) && TSValueEx.IsZero(vector.y) && TSValueEx.IsZero(vector.z);
        }

        #endregion

        #region Angle

        /// <summary>
        /// Angle in degrees (-180..180, counter-clockwise from +x) of the direction from this
        /// point to target. For example, a target straight to the right gives 0 and one straight
        /// to the left gives 180.
        /// </summary>
        public static float ToAngle(this Vector2 from, Vector2 target)
        {
            Vector2 direction = target - from;
            return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// Rotation about z that turns +x into this direction.
        /// </summary>
        public static Quaternion ToQuaternion(this Vector2 direction)
        {
            return Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        }

        #endregion
    }
}
