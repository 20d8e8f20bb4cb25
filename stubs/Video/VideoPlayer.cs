// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine): plays a VideoClip against Time. While playing (and
// active and enabled) its time grows by deltaTime at the end of each frame; when it reaches the clip's length
// loopPointReached is raised, then it stops (it does not loop). started and (unless it is still prepared from an
// earlier play) prepareCompleted are raised on the first frame of playback. Disabling the player stops it. No pictures or sound are made.
using System;
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        private static readonly HashSet<VideoPlayer> s_Active = new HashSet<VideoPlayer>();

        [SerializeField]
        private VideoClip m_Clip;
        [SerializeField]
        private VideoSource m_Source = VideoSource.VideoClip;

        [NonSerialized]
        private bool m_Playing;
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

        public double length
        {
            get { return HasClip ? m_Clip.length : 0.0; }
        }

        private bool HasClip
        {
            get { return m_Source == VideoSource.VideoClip && m_Clip != null; }
        }

        private void ResetPlayback()
        {
            m_Playing = false;
            m_Prepared = false;
            m_PreparePending = false;
            m_StartPending = false;
            m_Time = 0.0;
            s_Active.Remove(this);
        }

        public void Play()
        {
            if (!HasClip)
            {
                errorReceived?.Invoke(this, "VideoPlayer has no clip to play.");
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
            if (m_StartPending)
            {
                m_StartPending = false;
                started?.Invoke(this);
            }
            m_Time += deltaTime;
            double clipLength = length;
            if (m_Time >= clipLength)
            {
                loopPointReached?.Invoke(this);
                if (!m_Playing)
                {
                    return;
                }
                m_Time = clipLength;
                m_Playing = false;
                s_Active.Remove(this);
            }
        }
    }
}
