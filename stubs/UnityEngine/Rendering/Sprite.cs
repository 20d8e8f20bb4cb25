// Stand-in for UnityEngine.Sprite (Unity engine): a rectangle of a texture with a pivot (in pixels) and a
// pixels-per-unit scale; bounds are in the sprite's local units. A sprite made without a texture (the blank art
// placeholder) covers a blank 4x4 texture with a centred pivot.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;
        private float m_PixelsPerUnit = 100f;

        private Sprite()
        {
            Texture2D blank = Texture2D.whiteTexture;
            m_Texture = blank;
            m_Rect = new Rect(0f, 0f, blank.width, blank.height);
            m_Pivot = new Vector2(blank.width * 0.5f, blank.height * 0.5f);
        }

        // A blank sprite named after what was asked for (the atlas stand-in hands these out).
        internal static Sprite CreateBlank(string name)
        {
            var sprite = new Sprite();
            sprite.name = name;
            return sprite;
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public Rect rect
        {
            get { return m_Rect; }
        }

        public Rect textureRect
        {
            get { return m_Rect; }
        }

        public float pixelsPerUnit
        {
            get { return m_PixelsPerUnit; }
        }

        public Bounds bounds
        {
            get
            {
                var center = new Vector3((m_Rect.width * 0.5f - m_Pivot.x) / m_PixelsPerUnit, (m_Rect.height * 0.5f - m_Pivot.y) / m_PixelsPerUnit, 0f);
                var size = new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0.2f);
                return new Bounds(center, size);
            }
        }
    }
}
