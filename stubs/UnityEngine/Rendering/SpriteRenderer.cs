// Stand-in for UnityEngine.SpriteRenderer (Unity engine): holds its sprite, colour, flips and size; bounds are the
// sprite's bounds (or the set size when sliced/tiled) placed by the transform.
using System;

namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private Color m_Color = Color.white;
        [SerializeField]
        private bool m_FlipX;
        [SerializeField]
        private bool m_FlipY;
        [SerializeField]
        private SpriteDrawMode m_DrawMode;
        [SerializeField]
        private Vector2 m_Size = new Vector2(1f, 1f);
        [SerializeField]
        private SpriteMaskInteraction m_MaskInteraction;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                m_Sprite = value;
                if (value != null && m_DrawMode == SpriteDrawMode.Simple)
                {
                    Vector3 spriteSize = value.bounds.size;
                    m_Size = new Vector2(spriteSize.x, spriteSize.y);
                }
            }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public bool flipX
        {
            get { return m_FlipX; }
            set { m_FlipX = value; }
        }

        public bool flipY
        {
            get { return m_FlipY; }
            set { m_FlipY = value; }
        }

        public SpriteDrawMode drawMode
        {
            get { return m_DrawMode; }
            set { m_DrawMode = value; }
        }

        // In Simple mode this is the sprite's size; in Sliced/Tiled mode the size that is drawn.
        public Vector2 size
        {
            get
            {
                if (m_DrawMode == SpriteDrawMode.Simple && m_Sprite != null)
                {
                    Vector3 spriteSize = m_Sprite.bounds.size;
                    return new Vector2(spriteSize.x, spriteSize.y);
                }
                return m_Size;
            }
            set { m_Size = value; }
        }

        public SpriteMaskInteraction maskInteraction
        {
            get { return m_MaskInteraction; }
            set { m_MaskInteraction = value; }
        }

        public override Bounds bounds
        {
            get
            {
                if (m_Sprite == null)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Bounds local = m_Sprite.bounds;
                Vector3 center = local.center;
                Vector3 extents = local.extents;
                if (m_DrawMode != SpriteDrawMode.Simple)
                {
                    extents = new Vector3(m_Size.x * 0.5f, m_Size.y * 0.5f, 0f);
                }
                if (m_FlipX)
                {
                    center.x = -center.x;
                }
                if (m_FlipY)
                {
                    center.y = -center.y;
                }
                float minX = float.PositiveInfinity, minY = float.PositiveInfinity, minZ = float.PositiveInfinity;
                float maxX = float.NegativeInfinity, maxY = float.NegativeInfinity, maxZ = float.NegativeInfinity;
                for (int i = 0; i < 4; i++)
                {
                    var corner = new Vector3(center.x + ((i & 1) == 0 ? -extents.x : extents.x), center.y + ((i & 2) == 0 ? -extents.y : extents.y), center.z);
                    Vector3 world = transform.TransformPoint(corner);
                    minX = Math.Min(minX, world.x);
                    minY = Math.Min(minY, world.y);
                    minZ = Math.Min(minZ, world.z);
                    maxX = Math.Max(maxX, world.x);
                    maxY = Math.Max(maxY, world.y);
                    maxZ = Math.Max(maxZ, world.z);
                }
                var min = new Vector3(minX, minY, minZ);
                var max = new Vector3(maxX, maxY, maxZ);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }
}
