// Stand-in for UnityEngine.AudioClip (Unity engine): sample data and its length. A clip made without data (the
// blank art placeholder) is empty, 0 seconds long.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private float[] m_Data = new float[0];
        private int m_Samples;
        private int m_Channels = 1;
        private int m_Frequency = 44100;

        private AudioClip()
        {
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var clip = new AudioClip();
            clip.name = name;
            clip.m_Samples = Math.Max(0, lengthSamples);
            clip.m_Channels = Math.Max(1, channels);
            clip.m_Frequency = Math.Max(1, frequency);
            clip.m_Data = new float[clip.m_Samples * clip.m_Channels];
            return clip;
        }

        public float length
        {
            get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; }
        }

        public int samples
        {
            get { return m_Samples; }
        }

        public int channels
        {
            get { return m_Channels; }
        }

        public int frequency
        {
            get { return m_Frequency; }
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * m_Channels;
            int count = Math.Max(0, Math.Min(data.Length, m_Data.Length - start));
            Array.Copy(m_Data, start, data, 0, count);
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * m_Channels;
            int count = Math.Max(0, Math.Min(data.Length, m_Data.Length - start));
            Array.Copy(data, 0, m_Data, start, count);
            return true;
        }
    }
}
