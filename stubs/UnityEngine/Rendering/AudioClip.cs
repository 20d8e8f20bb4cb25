// Stand-in for UnityEngine.AudioClip (Unity engine): a sound asset's length. There is no sample data: a clip
// (the blank art placeholder) is 0 seconds long.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private int m_Samples;
        private int m_Frequency = 44100;

        private AudioClip()
        {
        }

        public float length
        {
            get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; }
        }
    }
}
