// Stand-in for UnityEngine.Texture (Unity engine): the size of a texture.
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
        }

        public virtual int height
        {
            get { return m_Height; }
        }

        public Vector2 texelSize
        {
            get { return new Vector2(width > 0 ? 1f / width : 0f, height > 0 ? 1f / height : 0f); }
        }
    }
}
