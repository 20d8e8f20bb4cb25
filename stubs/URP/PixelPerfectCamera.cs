// Stand-in for UnityEngine.Experimental.Rendering.Universal.PixelPerfectCamera (Unity URP 2D): the pixel-perfect
// settings of a camera and RoundToPixel, which snaps a position to the asset pixel grid. The camera itself is not
// resized.
using System;

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class PixelPerfectCamera : MonoBehaviour
    {
        [SerializeField]
        private int m_AssetsPPU = 100;
        [SerializeField]
        private int m_RefResolutionX = 320;
        [SerializeField]
        private int m_RefResolutionY = 180;
        [SerializeField]
        private bool m_UpscaleRT;
        [SerializeField]
        private bool m_PixelSnapping;
        [SerializeField]
        private bool m_CropFrameX;
        [SerializeField]
        private bool m_CropFrameY;
        [SerializeField]
        private bool m_StretchFill;

        public int assetsPPU
        {
            get { return m_AssetsPPU; }
            set { m_AssetsPPU = value > 0 ? value : 1; }
        }

        public int refResolutionX
        {
            get { return m_RefResolutionX; }
            set { m_RefResolutionX = value > 0 ? value : 1; }
        }

        public int refResolutionY
        {
            get { return m_RefResolutionY; }
            set { m_RefResolutionY = value > 0 ? value : 1; }
        }

        public bool upscaleRT
        {
            get { return m_UpscaleRT; }
            set { m_UpscaleRT = value; }
        }

        public bool pixelSnapping
        {
            get { return m_PixelSnapping; }
            set { m_PixelSnapping = value; }
        }

        public bool cropFrameX
        {
            get { return m_CropFrameX; }
            set { m_CropFrameX = value; }
        }

        public bool cropFrameY
        {
            get { return m_CropFrameY; }
            set { m_CropFrameY = value; }
        }

        public bool stretchFill
        {
            get { return m_StretchFill; }
            set { m_StretchFill = value; }
        }

        // Screen pixels per reference pixel: the largest whole zoom at which the reference resolution fits.
        public int pixelRatio
        {
            get
            {
                int ratio = Math.Min(Screen.width / m_RefResolutionX, Screen.height / m_RefResolutionY);
                return Math.Max(1, ratio);
            }
        }

        public Vector3 RoundToPixel(Vector3 position)
        {
            float unitsPerPixel = 1f / m_AssetsPPU;
            return new Vector3(
                (float)Math.Round(position.x / unitsPerPixel) * unitsPerPixel,
                (float)Math.Round(position.y / unitsPerPixel) * unitsPerPixel,
                (float)Math.Round(position.z / unitsPerPixel) * unitsPerPixel);
        }
    }
}
