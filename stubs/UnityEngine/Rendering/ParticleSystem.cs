// Stand-in for UnityEngine.ParticleSystem (Unity engine): the play state and module settings, no particles.
// Playback time follows Time.time (times simulationSpeed) and is brought up to date whenever the system is read:
// a non-looping system stops emitting after duration and stops playing once the last particles would have lived
// out startLifetime. A system with playOnAwake starts when it is first seen on an active object, and an inactive
// object stops and clears it (so re-activation plays it again), as Unity's enable/disable does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField]
        private float m_Duration = 5f;
        [SerializeField]
        private bool m_Loop = true;
        [SerializeField]
        private MinMaxGradient m_StartColor;
        [SerializeField]
        private MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);
        [SerializeField]
        private MinMaxCurve m_StartDelay = new MinMaxCurve(0f);
        [SerializeField]
        private float m_SimulationSpeed = 1f;
        [SerializeField]
        private bool m_PlayOnAwake = true;

        [NonSerialized]
        private bool m_Seen;
        [NonSerialized]
        private bool m_Playing;
        [NonSerialized]
        private bool m_Paused;
        [NonSerialized]
        private bool m_Emitting;
        [NonSerialized]
        private float m_Elapsed;
        [NonSerialized]
        private float m_StopElapsed;
        [NonSerialized]
        private float m_LastSync;

        #region modules

        // No particles are drawn, so nothing reads a colour: the stand-in keeps none.
        public struct MinMaxGradient
        {
            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient();
            }
        }

        public struct MinMaxCurve
        {
            private float m_ConstantMax;

            public MinMaxCurve(float constant)
            {
                m_ConstantMax = constant;
            }

            // The longest value the curve can give (for how long particles may live).
            internal float Largest
            {
                get { return m_ConstantMax; }
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        #endregion

        #region play state

        private void Sync()
        {
            float now = Time.time;
            if (!gameObject.activeInHierarchy)
            {
                if (m_Seen)
                {
                    m_Seen = false;
                    m_Playing = false;
                    m_Paused = false;
                    m_Emitting = false;
                    m_Elapsed = 0f;
                }
                m_LastSync = now;
                return;
            }
            if (!m_Seen)
            {
                m_Seen = true;
                m_LastSync = now;
                if (m_PlayOnAwake)
                {
                    Begin();
                }
            }
            if (m_Playing && !m_Paused)
            {
                Advance(Math.Max(0f, now - m_LastSync) * m_SimulationSpeed);
            }
            m_LastSync = now;
        }

        private void Begin()
        {
            m_Playing = true;
            m_Paused = false;
            m_Emitting = true;
            m_Elapsed = 0f;
        }

        private void Advance(float seconds)
        {
            m_Elapsed += seconds;
            float emitEnd = m_StartDelay.Largest + m_Duration;
            if (m_Emitting && !m_Loop && m_Elapsed >= emitEnd)
            {
                m_Emitting = false;
                m_StopElapsed = emitEnd;
            }
            if (!m_Emitting && m_Elapsed >= m_StopElapsed + m_StartLifetime.Largest)
            {
                m_Playing = false;
            }
        }

        private IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren)
            {
                return new[] { this };
            }
            return GetComponentsInChildren<ParticleSystem>();
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.Sync();
                if (system.m_Paused)
                {
                    system.m_Paused = false;
                }
                else if (!system.m_Playing || !system.m_Emitting)
                {
                    system.Begin();
                }
            }
        }

        // Removes the live particles: a system that no longer emits is then done.
        public void Clear(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.Sync();
                if (!system.m_Emitting)
                {
                    system.m_Playing = false;
                    system.m_Paused = false;
                }
            }
        }

        #endregion
    }
}
