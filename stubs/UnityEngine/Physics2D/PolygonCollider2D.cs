// Stand-in for UnityEngine.PolygonCollider2D (Unity engine): one or more closed paths of local-space points.
using System.Collections.Generic;

namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
        // A new collider without a sprite gets a pentagon, as in Unity.
        [SerializeField]
        private List<Vector2[]> m_Paths = new List<Vector2[]>
        {
            new[]
            {
                new Vector2(0f, 0.5f), new Vector2(-0.4755f, 0.1545f), new Vector2(-0.2939f, -0.4045f),
                new Vector2(0.2939f, -0.4045f), new Vector2(0.4755f, 0.1545f),
            },
        };

        // The first path.
        public Vector2[] points
        {
            get { return m_Paths.Count > 0 ? (Vector2[])m_Paths[0].Clone() : new Vector2[0]; }
        }

        public Vector2[] GetPath(int index)
        {
            return (Vector2[])m_Paths[index].Clone();
        }

        public void SetPath(int index, Vector2[] points)
        {
            while (m_Paths.Count <= index)
            {
                m_Paths.Add(new Vector2[0]);
            }
            m_Paths[index] = (Vector2[])points.Clone();
        }

        internal override Shape2D GetWorldShape()
        {
            return PathsShape(Shape2DKind.Polygon, m_Paths);
        }
    }
}
