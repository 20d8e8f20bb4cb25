// Stand-in for UnityEngine.LineRenderer (Unity engine): holds the line's points and texture mode. Nothing is
// drawn.
using System;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        [SerializeField]
        private Vector3[] m_Positions = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f) };
        [SerializeField]
        private LineTextureMode m_TextureMode;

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

        public LineTextureMode textureMode
        {
            get { return m_TextureMode; }
            set { m_TextureMode = value; }
        }
    }
}
