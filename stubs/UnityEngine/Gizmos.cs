// Stand-in for UnityEngine.Gizmos (Unity engine): editor drawing. Keeps color; draws nothing
// (there is no scene view).
namespace UnityEngine
{
    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }
    }
}
