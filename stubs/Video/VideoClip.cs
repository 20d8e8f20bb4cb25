// Stand-in for UnityEngine.Video.VideoClip (Unity engine): the length of a video asset. A clip
// made without data (the blank art placeholder) is 0 seconds long.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        private double m_Length;

        private VideoClip()
        {
        }

        public double length
        {
            get { return m_Length; }
        }
    }
}
