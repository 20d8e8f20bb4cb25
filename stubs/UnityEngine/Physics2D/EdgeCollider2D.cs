// Stand-in for UnityEngine.EdgeCollider2D (Unity engine): an open line of local-space points, optionally
// thickened by edgeRadius.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class EdgeCollider2D : Collider2D
    {
        [SerializeField]
        private Vector2[] m_Points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
        [SerializeField]
        private float m_EdgeRadius;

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

        public int pointCount
        {
            get { return m_Points.Length; }
        }

        public int edgeCount
        {
            get { return m_Points.Length - 1; }
        }

        public float edgeRadius
        {
            get { return m_EdgeRadius; }
            set { m_EdgeRadius = Math.Max(0f, value); }
        }

        public bool SetPoints(List<Vector2> points)
        {
            if (points == null || points.Count < 2)
            {
                return false;
            }
            m_Points = points.ToArray();
            return true;
        }

        public int GetPoints(List<Vector2> points)
        {
            points.Clear();
            points.AddRange(m_Points);
            return points.Count;
        }

        internal override Shape2D GetWorldShape()
        {
            return PathsShape(Shape2DKind.Edge, new[] { m_Points }, m_EdgeRadius);
        }
    }
}
