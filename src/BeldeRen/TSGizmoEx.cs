using System.Diagnostics;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Scene-view debug shapes, drawn from OnDrawGizmos. Without a color the current
    /// Gizmos.color is used.
    /// </summary>
    public static class TSGizmoEx
    {
        public static void DrawGizmoLine(Vector3 from, Vector3 to, Color? color = null)
        {
            if (color.HasValue)
            {
                Gizmos.color = color.Value;
            }
            Gizmos.DrawRay(from, to - from);
        }

        /// <summary>
        /// An X of the given half size centred on position.
        /// </summary>
        public static void DrawGizmoCross(Vector3 position, float size, Color? color = null)
        {
            if (color.HasValue)
            {
                Gizmos.color = color.Value;
            }
            Gizmos.DrawRay(position + new Vector3(-size, -size, 0f), new Vector3(size * 2f, size * 2f, 0f));
            Gizmos.DrawRay(position + new Vector3(-size, size, 0f), new Vector3(size * 2f, -size * 2f, 0f));
        }

        /// <summary>
        /// The outline of a rectangle of the given size centred on position.
        /// </summary>
        public static void DrawGizmoRectangle(Vector3 position, Vector2 size)
        {
            Vector3 half = new Vector3(size.x * 0.5f, size.y * 0.5f, 0f);
            Vector3 leftBottom = position - half;
            Vector3 rightTop = position + half;
            Vector3 leftTop = new Vector3(leftBottom.x, rightTop.y, position.z);
            Vector3 rightBottom = new Vector3(rightTop.x, leftBottom.y, position.z);

            DrawGizmoLine(leftBottom, leftTop);
            DrawGizmoLine(leftTop, rightTop);
            DrawGizmoLine(rightTop, rightBottom);
            DrawGizmoLine(rightBottom, leftBottom);
        }

        /// <summary>
        /// A text label in the scene view; editor only, so the call compiles away elsewhere.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public static void DrawText(string text, Vector3 position)
        {
#if UNITY_EDITOR
            UnityEditor.Handles.Label(position, text);
#endif
        }
    }
}
