// Stand-in for UnityEngine.Gizmos (Unity engine): editor drawing. Keeps color and matrix; draws nothing
// (there is no scene view).
namespace UnityEngine
{
    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }
    }
}
