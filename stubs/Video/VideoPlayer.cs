// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine): holds the clip it is given; Play and Stop change
// nothing that the callers read. No pictures or sound are made.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        [SerializeField]
        private VideoClip m_Clip;

        public VideoClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
