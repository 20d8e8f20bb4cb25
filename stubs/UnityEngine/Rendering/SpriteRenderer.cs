// Stand-in for UnityEngine.SpriteRenderer (Unity engine): holds its sprite, colour, flips and size, drawn in the
// Simple draw mode (the size follows the sprite).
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
        private Vector2 m_Size = new Vector2(1f, 1f);

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                m_Sprite = value;
                if (value != null)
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

        // The sprite's size (Simple draw mode); the set size while there is no sprite.
        public Vector2 size
        {
            get
            {
                if (m_Sprite != null)
                {
                    Vector3 spriteSize = m_Sprite.bounds.size;
                    return new Vector2(spriteSize.x, spriteSize.y);
                }
                return m_Size;
            }
            set { m_Size = value; }
        }
    }
}
