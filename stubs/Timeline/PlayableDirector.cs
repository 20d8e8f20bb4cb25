// Stand-in for UnityEngine.Playables.PlayableDirector (Unity engine): plays a PlayableAsset against Time. While
// playing (and active and enabled) its time grows by deltaTime after each frame's Update; at the asset's
// duration it holds (stays playing at the end), Unity's default wrap mode. Keeps the bindings of the asset's
// outputs. Tracks are not evaluated (no clips here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        private static readonly HashSet<PlayableDirector> s_Playing = new HashSet<PlayableDirector>();

        [SerializeField]
        private PlayableAsset m_PlayableAsset;
        [SerializeField]
        private bool m_PlayOnAwake = true;

        private readonly Dictionary<Object, Object> m_Bindings = new Dictionary<Object, Object>();
        [NonSerialized]
        private PlayState m_State = PlayState.Paused;
        [NonSerialized]
        private bool m_HasGraph;
        [NonSerialized]
        private double m_Time;

        static PlayableDirector()
        {
            Engine.AfterUpdate += UpdateAll;
        }

        public PlayableAsset playableAsset
        {
            get { return m_PlayableAsset; }
            set
            {
                if (!ReferenceEquals(m_PlayableAsset, value) && m_HasGraph)
                {
                    Stop();
                }
                m_PlayableAsset = value;
            }
        }

        /// <summary>
        /// This flag is only stored here. Nothing in this stub calls Play on Awake, while Unity
        /// starts playing the asset when the component awakes with playOnAwake set, so here
        /// playback starts only with an explicit Play().
        /// </summary>
        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public PlayState state
        {
            get { return m_State; }
        }

        public double time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public double duration
        {
            get { return m_PlayableAsset != null ? m_PlayableAsset.duration : 0.0; }
        }

        #region playback

        public void Play()
        {
            if (m_PlayableAsset == null || m_State == PlayState.Playing)
            {
                return;
            }
            if (!m_HasGraph)
            {
                m_HasGraph = true;
                m_Time = 0.0;
            }
            m_State = PlayState.Playing;
            s_Playing.Add(this);
        }

        // Ends playback and goes back to the start.
        public void Stop()
        {
            // Unity's director raises its stopped event when playback stops, but this stub has no
            // played, paused or stopped events, so Stop only resets these fields.
            m_HasGraph = false;
            m_State = PlayState.Paused;
            m_Time = 0.0;
            s_Playing.Remove(this);
        }

        #endregion

        #region bindings

        public void SetGenericBinding(Object key, Object value)
        {
            if (key == null)
            {
                return;
            }
            m_Bindings[key] = value;
        }

        public Object GetGenericBinding(Object key)
        {
            Object value;
            return key != null && m_Bindings.TryGetValue(key, out value) ? value : null;
        }

        #endregion

        #region update

        private static void UpdateAll()
        {
            foreach (PlayableDirector director in new List<PlayableDirector>(s_Playing))
            {
                if (director == null)
                {
                    s_Playing.Remove(director);
                    continue;
                }
                if (director.isActiveAndEnabled)
                {
                    director.Tick(Time.deltaTime);
                }
            }
        }

        private void Tick(float deltaTime)
        {
            if (m_State != PlayState.Playing)
            {
                s_Playing.Remove(this);
                return;
            }
            m_Time = Math.Min(m_Time + deltaTime, duration);
        }

        #endregion
    }
}
