// Stand-in for UnityEngine.AudioSource (Unity engine): plays AudioClips against unscaled time (audio does not
// follow Time.timeScale), without sound. A clip played with Play ends after its length / pitch unless it loops;
// PlayOneShot clips run beside it; isPlaying is true while either runs. An inactive object or a disabled source
// stops, as in Unity.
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
        private bool m_Mute;
        [SerializeField]
        private bool m_PlayOnAwake = true;
        [SerializeField]
        private float m_SpatialBlend;
        [SerializeField]
        private int m_Priority = 128;

        [NonSerialized]
        private bool m_Playing;
        [NonSerialized]
        private bool m_Paused;
        [NonSerialized]
        private float m_ClipTime;
        [NonSerialized]
        private float m_OneShotsLeft;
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

        public float pitch
        {
            get { return m_Pitch; }
            set
            {
                Sync();
                m_Pitch = value;
            }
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

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public float spatialBlend
        {
            get { return m_SpatialBlend; }
            set { m_SpatialBlend = Math.Min(Math.Max(value, 0f), 1f); }
        }

        public int priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        // Seconds into the clip that Play started.
        public float time
        {
            get
            {
                Sync();
                return m_ClipTime;
            }
            set
            {
                Sync();
                m_ClipTime = Math.Max(0f, value);
            }
        }

        public bool isPlaying
        {
            get
            {
                Sync();
                return (m_Playing && !m_Paused) || m_OneShotsLeft > 0f;
            }
        }

        private void Sync()
        {
            float now = Time.unscaledTime;
            float elapsed = Math.Max(0f, now - m_LastSync);
            m_LastSync = now;
            if (!isActiveAndEnabled)
            {
                m_Playing = false;
                m_Paused = false;
                m_OneShotsLeft = 0f;
                return;
            }
            m_OneShotsLeft = Math.Max(0f, m_OneShotsLeft - elapsed);
            if (!m_Playing || m_Paused)
            {
                return;
            }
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
            m_Paused = false;
            m_ClipTime = 0f;
        }

        public void Stop()
        {
            Sync();
            m_Playing = false;
            m_Paused = false;
            m_ClipTime = 0f;
            m_OneShotsLeft = 0f;
        }

        public void Pause()
        {
            Sync();
            if (m_Playing)
            {
                m_Paused = true;
            }
        }

        public void UnPause()
        {
            Sync();
            m_Paused = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Sync();
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            float length = m_Pitch != 0f ? clip.length / Math.Abs(m_Pitch) : 0f;
            m_OneShotsLeft = Math.Max(m_OneShotsLeft, length);
        }
    }
}
