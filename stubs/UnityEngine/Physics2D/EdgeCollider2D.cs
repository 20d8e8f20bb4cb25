// Stand-in for UnityEngine.EdgeCollider2D (Unity engine): an open line of local-space points.
namespace UnityEngine
{
    public class EdgeCollider2D : Collider2D
    {
        [SerializeField]
        private Vector2[] m_Points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        // Fewer than two points are refused, as in Unity.
        public Vector2[] points
        {
            get { return (Vector2[])m_Points.Clone(); }
            set
            {
                if (value == null || value.Length < 2)
                {
                    Debug.LogWarning("EdgeCollider2D.points: an edge needs at least two points.");
                    return;
                }
                m_Points = (Vector2[])value.Clone();
            }
        }

        internal override Shape2D GetWorldShape()
        {
            return PathsShape(Shape2DKind.Edge, new[] { m_Points });
        }
    }
}
