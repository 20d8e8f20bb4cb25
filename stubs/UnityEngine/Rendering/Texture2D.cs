// Stand-in for UnityEngine.Texture2D (Unity engine): a CPU-side grid of Color pixels (row 0 at the bottom) that
// SetPixel(s)/GetPixel(s)/GetPixelBilinear read and write; Apply has no GPU copy to update. A texture made without
// a size (the blank art placeholder) is 4x4 white, like Texture2D.whiteTexture.
using System;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        private Color[] m_Pixels;
        private TextureFormat m_Format;
        private bool m_MipChain;

        private Texture2D()
            : this(4, 4, TextureFormat.RGBA32, false)
        {
            Fill(Color.white);
        }

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
            : this(width, height, textureFormat, mipChain, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Format = textureFormat;
            m_MipChain = mipChain;
            m_Pixels = new Color[m_Width * m_Height];
        }

        public static Texture2D whiteTexture
        {
            get { return Solid(Color.white); }
        }

        public static Texture2D blackTexture
        {
            get { return Solid(new Color(0f, 0f, 0f, 0f)); }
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

        public TextureFormat format
        {
            get { return m_Format; }
        }

        public bool isReadable
        {
            get { return true; }
        }

        public override int mipmapCount
        {
            get
            {
                if (!m_MipChain)
                {
                    return 1;
                }
                int count = 1;
                for (int size = Math.Max(m_Width, m_Height); size > 1; size >>= 1)
                {
                    count++;
                }
                return count;
            }
        }

        private int Wrap(int value, int size)
        {
            if (size <= 0)
            {
                return 0;
            }
            if (wrapMode == TextureWrapMode.Clamp)
            {
                return Math.Min(Math.Max(value, 0), size - 1);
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

        public Color GetPixel(int x, int y, int mipLevel)
        {
            return GetPixel(x, y);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (m_Pixels.Length == 0)
            {
                return;
            }
            m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)] = color;
        }

        public void SetPixel(int x, int y, Color color, int mipLevel)
        {
            SetPixel(x, y, color);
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

        public Color GetPixelBilinear(float u, float v, int mipLevel)
        {
            return GetPixelBilinear(u, v);
        }

        public Color[] GetPixels()
        {
            return (Color[])m_Pixels.Clone();
        }

        public Color[] GetPixels(int miplevel)
        {
            return (Color[])m_Pixels.Clone();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                for (int column = 0; column < blockWidth; column++)
                {
                    block[row * blockWidth + column] = GetPixel(x + column, y + row);
                }
            }
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels(colors, 0);
        }

        public void SetPixels(Color[] colors, int miplevel)
        {
            if (colors == null || colors.Length < m_Pixels.Length)
            {
                throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture.");
            }
            Array.Copy(colors, m_Pixels, m_Pixels.Length);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int row = 0; row < blockHeight; row++)
            {
                for (int column = 0; column < blockWidth; column++)
                {
                    SetPixel(x + column, y + row, colors[row * blockWidth + column]);
                }
            }
        }

        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
            // Pixels live on the CPU side only; there is no GPU copy to upload.
        }

        public bool Reinitialize(int width, int height)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Pixels = new Color[m_Width * m_Height];
            return true;
        }

        public bool Reinitialize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            m_Format = format;
            m_MipChain = hasMipMap;
            return Reinitialize(width, height);
        }
    }
}
