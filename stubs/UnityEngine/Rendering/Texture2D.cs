// Stand-in for UnityEngine.Texture2D (Unity engine): a CPU-side grid of Color pixels (row 0 at the bottom) that
// SetPixels/GetPixel(s)/GetPixelBilinear read and write; Apply has no GPU copy to update. A texture made without
// a size (the blank art placeholder) is 4x4 white, like Texture2D.whiteTexture. Sampling repeats the texture
// (the default wrap mode).
using System;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        private Color[] m_Pixels;

        private Texture2D()
            : this(4, 4, TextureFormat.RGBA32, false)
        {
            Fill(Color.white);
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Pixels = new Color[m_Width * m_Height];
        }

        public static Texture2D whiteTexture
        {
            get { return Solid(Color.white); }
        }

        private static Texture2D Solid(Color color)
        {
            var texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            texture.Fill(color);
            return texture;
        }

        private void Fill(Color color)
        {
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                m_Pixels[i] = color;
            }
        }

        private static int Wrap(int value, int size)
        {
            if (size <= 0)
            {
                return 0;
            }
            int wrapped = value % size;
            return wrapped < 0 ? wrapped + size : wrapped;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Pixels.Length == 0)
            {
                return new Color(0f, 0f, 0f, 0f);
            }
            return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)];
        }

        // u, v in 0..1 across the texture; samples between pixel centres, as Unity does.
        public Color GetPixelBilinear(float u, float v)
        {
            if (m_Pixels.Length == 0)
            {
                return new Color(0f, 0f, 0f, 0f);
            }
            float x = u * m_Width - 0.5f;
            float y = v * m_Height - 0.5f;
            int x0 = (int)Math.Floor(x);
            int y0 = (int)Math.Floor(y);
            float tx = x - x0;
            float ty = y - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }

        public Color[] GetPixels(int miplevel)
        {
            return (Color[])m_Pixels.Clone();
        }

        public void SetPixels(Color[] colors, int miplevel)
        {
            if (colors == null || colors.Length < m_Pixels.Length)
            {
                throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture.");
            }
            Array.Copy(colors, m_Pixels, m_Pixels.Length);
        }

        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
            // Pixels live on the CPU side only; there is no GPU copy to upload.
        }
    }
}
