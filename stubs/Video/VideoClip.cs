// Stand-in for UnityEngine.Video.VideoClip (Unity engine): the length and frame data of a video asset. A clip
// made without data (the blank art placeholder) is 0 seconds long.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        private double m_Length;
        private double m_FrameRate = 30.0;
        private uint m_Width;
        private uint m_Height;

        private VideoClip()
        {
        }

        public double length
        {
            get { return m_Length; }
        }

        public double frameRate
        {
            get { return m_FrameRate; }
        }

        public ulong frameCount
        {
            get { return (ulong)System.Math.Round(m_Length * m_FrameRate); }
        }

        public uint width
        {
            get { return m_Width; }
        }

        public uint height
        {
            get { return m_Height; }
        }

        public string originalPath
        {
            get { return name; }
        }
    }
}
