// Stand-in for UnityEngine.BoxCollider2D (Unity engine): a box of size around offset, in the object's space. Its
// world shape is the axis-aligned bounds of the transformed box.
using System;

namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        [SerializeField]
        private Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override Shape2D GetWorldShape()
        {
            float halfX = m_Size.x * 0.5f;
            float halfY = m_Size.y * 0.5f;
            Vector2 c0 = ToWorld(offset + new Vector2(-halfX, -halfY));
            Vector2 c1 = ToWorld(offset + new Vector2(halfX, -halfY));
            Vector2 c2 = ToWorld(offset + new Vector2(halfX, halfY));
            Vector2 c3 = ToWorld(offset + new Vector2(-halfX, halfY));
            var min = new Vector2(Math.Min(Math.Min(c0.x, c1.x), Math.Min(c2.x, c3.x)), Math.Min(Math.Min(c0.y, c1.y), Math.Min(c2.y, c3.y)));
            var max = new Vector2(Math.Max(Math.Max(c0.x, c1.x), Math.Max(c2.x, c3.x)), Math.Max(Math.Max(c0.y, c1.y), Math.Max(c2.y, c3.y)));
            return Shape2D.Box(min, max);
        }
    }
}
