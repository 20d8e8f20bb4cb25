// Stand-in for UnityEngine.AudioSource (Unity engine): plays AudioClips against unscaled time (audio does not
// follow Time.timeScale), without sound. A clip played with Play ends after its length unless it loops; isPlaying
// is true while it runs. An inactive object or a disabled source stops, as in Unity.
using System;

namespace UnityEngine
{
    public class AudioSource : AudioBehaviour
    {
        [SerializeField]
        private AudioClip m_Clip;
        [SerializeField]
        private float m_Volume = 1f;
        [SerializeField]
        private float m_Pitch = 1f;
        [SerializeField]
        private bool m_Loop;
        [SerializeField]
        private bool m_PlayOnAwake = true;

        [NonSerialized]
        private bool m_Playing;
        [NonSerialized]
        private float m_ClipTime;
        [NonSerialized]
        private float m_LastSync;

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                Sync();
                m_Clip = value;
            }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Math.Min(Math.Max(value, 0f), 1f); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set
            {
                Sync();
                m_Loop = value;
            }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public bool isPlaying
        {
            get
            {
                Sync();
                return m_Playing;
            }
        }

        private void Sync()
        {
            float now = Time.unscaledTime;
            float elapsed = Math.Max(0f, now - m_LastSync);
            m_LastSync = now;
            // The stop only takes effect when some member calls Sync, so a source that is disabled
            // and enabled again between two calls still counts as playing, with the disabled time
            // added to its position; Unity stops it at the moment it is disabled.
            if (!isActiveAndEnabled)
            {
                m_Playing = false;
                return;
            }
            if (!m_Playing)
            {
                return;
            }
            // Math.Abs makes a negative pitch advance the clip forwards at the same rate, whereas
            // Unity plays a clip backwards at a negative pitch.
            m_ClipTime += elapsed * Math.Abs(m_Pitch);
            float length = m_Clip != null ? m_Clip.length : 0f;
            if (m_ClipTime >= length)
            {
                if (m_Loop && length > 0f)
                {
                    m_ClipTime %= length;
                }
                else
                {
                    m_Playing = false;
                    m_ClipTime = 0f;
                }
            }
        }

        public void Play()
        {
            Sync();
            if (m_Clip == null || !isActiveAndEnabled)
            {
                return;
            }
            m_Playing = true;
            m_ClipTime = 0f;
        }

        public void Stop()
        {
            Sync();
            m_Playing = false;
            m_ClipTime = 0f;
        }
    }
}
