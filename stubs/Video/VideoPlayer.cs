// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine): plays a VideoClip against Time. While playing (and
// active and enabled) its time grows by deltaTime * playbackSpeed at the end of each frame; when it reaches the
// clip's length loopPointReached is raised, then it wraps if isLooping, else it stops. started is raised on the
// first frame of playback, prepareCompleted on the frame after Prepare. Disabling the player stops it. No pictures
// or sound are made.
using System;
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);
        public delegate void TimeEventHandler(VideoPlayer source, double seconds);

        private static readonly HashSet<VideoPlayer> s_Active = new HashSet<VideoPlayer>();

        [SerializeField]
        private VideoClip m_Clip;
        [SerializeField]
        private string m_Url = "";
        [SerializeField]
        private VideoSource m_Source = VideoSource.VideoClip;
        [SerializeField]
        private bool m_PlayOnAwake = true;
        [SerializeField]
        private bool m_Looping;
        [SerializeField]
        private bool m_WaitForFirstFrame = true;
        [SerializeField]
        private float m_PlaybackSpeed = 1f;

        [NonSerialized]
        private bool m_Playing;
        [NonSerialized]
        private bool m_Paused;
        [NonSerialized]
        private bool m_Prepared;
        [NonSerialized]
        private bool m_PreparePending;
        [NonSerialized]
        private bool m_StartPending;
        [NonSerialized]
        private double m_Time;

        public event EventHandler loopPointReached;
        public event EventHandler started;
        public event EventHandler prepareCompleted;
        public event ErrorEventHandler errorReceived;

        static VideoPlayer()
        {
            Engine.FrameEnded += UpdateAll;
        }

        public VideoClip clip
        {
            get { return m_Clip; }
            set
            {
                if (!ReferenceEquals(m_Clip, value))
                {
                    m_Clip = value;
                    ResetPlayback();
                }
            }
        }

        public string url
        {
            get { return m_Url; }
            set { m_Url = value ?? ""; }
        }

        public VideoSource source
        {
            get { return m_Source; }
            set { m_Source = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public bool isLooping
        {
            get { return m_Looping; }
            set { m_Looping = value; }
        }

        public bool waitForFirstFrame
        {
            get { return m_WaitForFirstFrame; }
            set { m_WaitForFirstFrame = value; }
        }

        public float playbackSpeed
        {
            get { return m_PlaybackSpeed; }
            set { m_PlaybackSpeed = value; }
        }

        public bool isPlaying
        {
            get { return m_Playing && !m_Paused; }
        }

        public bool isPaused
        {
            get { return m_Paused; }
        }

        public bool isPrepared
        {
            get { return m_Prepared; }
        }

        public double length
        {
            get { return HasClip ? m_Clip.length : 0.0; }
        }

        public float frameRate
        {
            get { return HasClip ? (float)m_Clip.frameRate : 0f; }
        }

        public ulong frameCount
        {
            get { return HasClip ? m_Clip.frameCount : 0UL; }
        }

        public double time
        {
            get { return m_Time; }
            set { m_Time = value < 0.0 ? 0.0 : value; }
        }

        public long frame
        {
            get { return HasClip ? (long)(m_Time * m_Clip.frameRate) : -1L; }
            set
            {
                if (HasClip && m_Clip.frameRate > 0.0)
                {
                    m_Time = value / m_Clip.frameRate;
                }
            }
        }

        private bool HasClip
        {
            get { return m_Source == VideoSource.VideoClip && m_Clip != null; }
        }

        private void ResetPlayback()
        {
            m_Playing = false;
            m_Paused = false;
            m_Prepared = false;
            m_PreparePending = false;
            m_StartPending = false;
            m_Time = 0.0;
            s_Active.Remove(this);
        }

        public void Prepare()
        {
            if (!HasClip)
            {
                errorReceived?.Invoke(this, "VideoPlayer has no clip to prepare.");
                return;
            }
            if (!m_Prepared)
            {
                m_PreparePending = true;
                s_Active.Add(this);
            }
        }

        public void Play()
        {
            if (!HasClip)
            {
                errorReceived?.Invoke(this, "VideoPlayer has no clip to play.");
                return;
            }
            if (m_Paused)
            {
                m_Paused = false;
                return;
            }
            if (m_Playing)
            {
                return;
            }
            m_Playing = true;
            m_StartPending = true;
            if (!m_Prepared)
            {
                m_PreparePending = true;
            }
            s_Active.Add(this);
        }

        public void Pause()
        {
            if (m_Playing)
            {
                m_Paused = true;
            }
        }

        // Stops playback and goes back to the start.
        public void Stop()
        {
            ResetPlayback();
        }

        private static void UpdateAll()
        {
            foreach (VideoPlayer player in new List<VideoPlayer>(s_Active))
            {
                if (player == null)
                {
                    s_Active.Remove(player);
                    continue;
                }
                player.Tick(Time.deltaTime);
            }
        }

        private void Tick(float deltaTime)
        {
            if (!isActiveAndEnabled)
            {
                ResetPlayback();
                return;
            }
            if (m_PreparePending)
            {
                m_PreparePending = false;
                m_Prepared = true;
                prepareCompleted?.Invoke(this);
            }
            if (!m_Playing)
            {
                s_Active.Remove(this);
                return;
            }
            if (m_Paused)
            {
                return;
            }
            if (m_StartPending)
            {
                m_StartPending = false;
                started?.Invoke(this);
            }
            m_Time += deltaTime * m_PlaybackSpeed;
            double clipLength = length;
            if (m_Time >= clipLength)
            {
                loopPointReached?.Invoke(this);
                if (!m_Playing)
                {
                    return;
                }
                if (m_Looping && clipLength > 0.0)
                {
                    m_Time %= clipLength;
                }
                else
                {
                    m_Time = clipLength;
                    m_Playing = false;
                    s_Active.Remove(this);
                }
            }
        }
    }
}
