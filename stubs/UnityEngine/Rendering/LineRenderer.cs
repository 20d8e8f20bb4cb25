// Stand-in for UnityEngine.LineRenderer (Unity engine): holds the line's points, widths, colours and texture
// mode; bounds cover the points (in world or local space by useWorldSpace). Nothing is drawn.
using System;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        [SerializeField]
        private Vector3[] m_Positions = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f) };
        [SerializeField]
        private float m_StartWidth = 1f;
        [SerializeField]
        private float m_EndWidth = 1f;
        [SerializeField]
        private float m_WidthMultiplier = 1f;
        [SerializeField]
        private Color m_StartColor = Color.white;
        [SerializeField]
        private Color m_EndColor = Color.white;
        [SerializeField]
        private bool m_UseWorldSpace = true;
        [SerializeField]
        private bool m_Loop;
        [SerializeField]
        private LineTextureMode m_TextureMode;
        [SerializeField]
        private int m_NumCornerVertices;
        [SerializeField]
        private int m_NumCapVertices;

        // Growing keeps the points there are and adds points at the origin.
        public int positionCount
        {
            get { return m_Positions.Length; }
            set
            {
                int count = Math.Max(0, value);
                var positions = new Vector3[count];
                Array.Copy(m_Positions, positions, Math.Min(count, m_Positions.Length));
                m_Positions = positions;
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return m_Positions[index];
        }

        public void SetPositions(Vector3[] positions)
        {
            int count = Math.Min(positions.Length, m_Positions.Length);
            Array.Copy(positions, m_Positions, count);
        }

        public int GetPositions(Vector3[] positions)
        {
            int count = Math.Min(positions.Length, m_Positions.Length);
            Array.Copy(m_Positions, positions, count);
            return count;
        }

        public float startWidth
        {
            get { return m_StartWidth; }
            set { m_StartWidth = value; }
        }

        public float endWidth
        {
            get { return m_EndWidth; }
            set { m_EndWidth = value; }
        }

        public float widthMultiplier
        {
            get { return m_WidthMultiplier; }
            set { m_WidthMultiplier = value; }
        }

        // The width from start to end as a straight curve; setting a curve takes its two ends.
        public AnimationCurve widthCurve
        {
            get { return AnimationCurve.Linear(0f, m_StartWidth, 1f, m_EndWidth); }
            set
            {
                m_StartWidth = value.Evaluate(0f);
                m_EndWidth = value.Evaluate(1f);
            }
        }

        public Color startColor
        {
            get { return m_StartColor; }
            set { m_StartColor = value; }
        }

        public Color endColor
        {
            get { return m_EndColor; }
            set { m_EndColor = value; }
        }

        // The colour from start to end as a two-key gradient; setting a gradient takes its two ends.
        public Gradient colorGradient
        {
            get
            {
                var gradient = new Gradient();
                gradient.SetKeys(
                    new[] { new GradientColorKey(m_StartColor, 0f), new GradientColorKey(m_EndColor, 1f) },
                    new[] { new GradientAlphaKey(m_StartColor.a, 0f), new GradientAlphaKey(m_EndColor.a, 1f) });
                return gradient;
            }
            set
            {
                m_StartColor = value.Evaluate(0f);
                m_EndColor = value.Evaluate(1f);
            }
        }

        public bool useWorldSpace
        {
            get { return m_UseWorldSpace; }
            set { m_UseWorldSpace = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public LineTextureMode textureMode
        {
            get { return m_TextureMode; }
            set { m_TextureMode = value; }
        }

        public int numCornerVertices
        {
            get { return m_NumCornerVertices; }
            set { m_NumCornerVertices = value; }
        }

        public int numCapVertices
        {
            get { return m_NumCapVertices; }
            set { m_NumCapVertices = value; }
        }

        public override Bounds bounds
        {
            get
            {
                if (m_Positions.Length == 0)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                float half = Math.Max(m_StartWidth, m_EndWidth) * m_WidthMultiplier * 0.5f;
                Vector3 first = m_UseWorldSpace ? m_Positions[0] : transform.TransformPoint(m_Positions[0]);
                var bounds = new Bounds(first, Vector3.zero);
                foreach (Vector3 position in m_Positions)
                {
                    bounds.Encapsulate(m_UseWorldSpace ? position : transform.TransformPoint(position));
                }
                bounds.Expand(half * 2f);
                return bounds;
            }
        }
    }
}
