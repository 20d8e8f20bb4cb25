// Stand-in for UnityEngine.Texture (Unity engine): size and sampling settings of a texture.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        protected Texture()
        {
        }

        public virtual int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public virtual int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        public Vector2 texelSize
        {
            get { return new Vector2(width > 0 ? 1f / width : 0f, height > 0 ? 1f / height : 0f); }
        }
    }
}
