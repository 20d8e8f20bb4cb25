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
        private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
        [SerializeField]
        private MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);
        [SerializeField]
        private MinMaxCurve m_StartSpeed = new MinMaxCurve(5f);
        [SerializeField]
        private MinMaxCurve m_StartSize = new MinMaxCurve(1f);
        [SerializeField]
        private MinMaxCurve m_StartDelay = new MinMaxCurve(0f);
        [SerializeField]
        private float m_SimulationSpeed = 1f;
        [SerializeField]
        private bool m_PlayOnAwake = true;
        [SerializeField]
        private int m_MaxParticles = 1000;
        [SerializeField]
        private bool m_EmissionEnabled = true;
        [SerializeField]
        private MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);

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

        // --- [ modules ] ---

        public struct MinMaxGradient
        {
            private ParticleSystemGradientMode m_Mode;
            private Color m_ColorMin;
            private Color m_ColorMax;
            private Gradient m_GradientMin;
            private Gradient m_GradientMax;

            public MinMaxGradient(Color color)
            {
                m_Mode = ParticleSystemGradientMode.Color;
                m_ColorMin = color;
                m_ColorMax = color;
                m_GradientMin = null;
                m_GradientMax = null;
            }

            public MinMaxGradient(Gradient gradient)
            {
                m_Mode = ParticleSystemGradientMode.Gradient;
                m_ColorMin = Color.white;
                m_ColorMax = Color.white;
                m_GradientMin = null;
                m_GradientMax = gradient;
            }

            public MinMaxGradient(Color min, Color max)
            {
                m_Mode = ParticleSystemGradientMode.TwoColors;
                m_ColorMin = min;
                m_ColorMax = max;
                m_GradientMin = null;
                m_GradientMax = null;
            }

            public MinMaxGradient(Gradient min, Gradient max)
            {
                m_Mode = ParticleSystemGradientMode.TwoGradients;
                m_ColorMin = Color.white;
                m_ColorMax = Color.white;
                m_GradientMin = min;
                m_GradientMax = max;
            }

            public ParticleSystemGradientMode mode { get { return m_Mode; } set { m_Mode = value; } }
            public Color color { get { return m_ColorMax; } set { m_ColorMax = value; } }
            public Color colorMin { get { return m_ColorMin; } set { m_ColorMin = value; } }
            public Color colorMax { get { return m_ColorMax; } set { m_ColorMax = value; } }
            public Gradient gradient { get { return m_GradientMax; } set { m_GradientMax = value; } }
            public Gradient gradientMin { get { return m_GradientMin; } set { m_GradientMin = value; } }
            public Gradient gradientMax { get { return m_GradientMax; } set { m_GradientMax = value; } }

            // lerpFactor picks between the two colours or gradients.
            public Color Evaluate(float time, float lerpFactor = 0f)
            {
                switch (m_Mode)
                {
                    case ParticleSystemGradientMode.Gradient:
                        return m_GradientMax != null ? m_GradientMax.Evaluate(time) : Color.white;
                    case ParticleSystemGradientMode.TwoColors:
                        return Color.Lerp(m_ColorMin, m_ColorMax, lerpFactor);
                    case ParticleSystemGradientMode.TwoGradients:
                        return Color.Lerp(m_GradientMin != null ? m_GradientMin.Evaluate(time) : Color.white, m_GradientMax != null ? m_GradientMax.Evaluate(time) : Color.white, lerpFactor);
                    default:
                        return m_ColorMax;
                }
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }

            public static implicit operator MinMaxGradient(Gradient gradient)
            {
                return new MinMaxGradient(gradient);
            }
        }

        public struct MinMaxCurve
        {
            private ParticleSystemCurveMode m_Mode;
            private float m_ConstantMin;
            private float m_ConstantMax;
            private float m_CurveMultiplier;
            private AnimationCurve m_CurveMin;
            private AnimationCurve m_CurveMax;

            public MinMaxCurve(float constant)
            {
                m_Mode = ParticleSystemCurveMode.Constant;
                m_ConstantMin = constant;
                m_ConstantMax = constant;
                m_CurveMultiplier = 1f;
                m_CurveMin = null;
                m_CurveMax = null;
            }

            public MinMaxCurve(float min, float max)
            {
                m_Mode = ParticleSystemCurveMode.TwoConstants;
                m_ConstantMin = min;
                m_ConstantMax = max;
                m_CurveMultiplier = 1f;
                m_CurveMin = null;
                m_CurveMax = null;
            }

            public MinMaxCurve(float multiplier, AnimationCurve curve)
            {
                m_Mode = ParticleSystemCurveMode.Curve;
                m_ConstantMin = 0f;
                m_ConstantMax = 0f;
                m_CurveMultiplier = multiplier;
                m_CurveMin = null;
                m_CurveMax = curve;
            }

            public ParticleSystemCurveMode mode { get { return m_Mode; } set { m_Mode = value; } }
            public float constant { get { return m_ConstantMax; } set { m_ConstantMax = value; } }
            public float constantMin { get { return m_ConstantMin; } set { m_ConstantMin = value; } }
            public float constantMax { get { return m_ConstantMax; } set { m_ConstantMax = value; } }
            public float curveMultiplier { get { return m_CurveMultiplier; } set { m_CurveMultiplier = value; } }
            public AnimationCurve curve { get { return m_CurveMax; } set { m_CurveMax = value; } }
            public AnimationCurve curveMin { get { return m_CurveMin; } set { m_CurveMin = value; } }
            public AnimationCurve curveMax { get { return m_CurveMax; } set { m_CurveMax = value; } }

            public float Evaluate(float time, float lerpFactor = 0f)
            {
                switch (m_Mode)
                {
                    case ParticleSystemCurveMode.Curve:
                        return m_CurveMax != null ? m_CurveMax.Evaluate(time) * m_CurveMultiplier : 0f;
                    case ParticleSystemCurveMode.TwoCurves:
                    {
                        float min = m_CurveMin != null ? m_CurveMin.Evaluate(time) : 0f;
                        float max = m_CurveMax != null ? m_CurveMax.Evaluate(time) : 0f;
                        return (min + (max - min) * lerpFactor) * m_CurveMultiplier;
                    }
                    case ParticleSystemCurveMode.TwoConstants:
                        return m_ConstantMin + (m_ConstantMax - m_ConstantMin) * lerpFactor;
                    default:
                        return m_ConstantMax;
                }
            }

            // The longest value the curve can give (for how long particles may live).
            internal float Largest
            {
                get
                {
                    switch (m_Mode)
                    {
                        case ParticleSystemCurveMode.TwoConstants:
                            return Math.Max(m_ConstantMin, m_ConstantMax);
                        case ParticleSystemCurveMode.Curve:
                        case ParticleSystemCurveMode.TwoCurves:
                        {
                            float largest = 0f;
                            foreach (AnimationCurve c in new[] { m_CurveMin, m_CurveMax })
                            {
                                if (c != null)
                                {
                                    foreach (Keyframe key in c.keys)
                                    {
                                        largest = Math.Max(largest, key.value * m_CurveMultiplier);
                                    }
                                }
                            }
                            return largest;
                        }
                        default:
                            return m_ConstantMax;
                    }
                }
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
            public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
            public MinMaxCurve startSpeed { get { return m_System.m_StartSpeed; } set { m_System.m_StartSpeed = value; } }
            public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
            public MinMaxCurve startDelay { get { return m_System.m_StartDelay; } set { m_System.m_StartDelay = value; } }
            public float simulationSpeed { get { return m_System.m_SimulationSpeed; } set { m_System.m_SimulationSpeed = value; } }
            public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
            public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = value; } }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system)
            {
                m_System = system;
            }

            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }

            public float rateOverTimeMultiplier
            {
                get { return m_System.m_RateOverTime.constant; }
                set
                {
                    MinMaxCurve rate = m_System.m_RateOverTime;
                    rate.constant = value;
                    m_System.m_RateOverTime = rate;
                }
            }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        // --- [ play state ] ---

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

        public bool isPlaying
        {
            get
            {
                Sync();
                return m_Playing && !m_Paused;
            }
        }

        public bool isEmitting
        {
            get
            {
                Sync();
                return m_Playing && !m_Paused && m_Emitting;
            }
        }

        public bool isPaused
        {
            get
            {
                Sync();
                return m_Paused;
            }
        }

        public bool isStopped
        {
            get
            {
                Sync();
                return !m_Playing && !m_Paused;
            }
        }

        // Seconds into the current cycle.
        public float time
        {
            get
            {
                Sync();
                if (m_Loop && m_Duration > 0f)
                {
                    return m_Elapsed % m_Duration;
                }
                return Math.Min(m_Elapsed, m_Duration);
            }
            set
            {
                Sync();
                m_Elapsed = value;
            }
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

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.Sync();
                system.m_Paused = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
                {
                    system.m_Playing = false;
                    system.m_Emitting = false;
                    system.m_Elapsed = 0f;
                }
                else if (system.m_Emitting)
                {
                    system.m_Emitting = false;
                    system.m_StopElapsed = system.m_Elapsed;
                    system.Advance(0f);
                }
            }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.Sync();
                if (system.m_Playing)
                {
                    system.m_Paused = true;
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

        // Fast-forwards by t seconds and leaves the system paused, as Unity's Simulate does.
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.Sync();
                if (restart || !system.m_Playing)
                {
                    system.Begin();
                }
                system.Advance(t);
                system.m_Paused = system.m_Playing;
            }
        }
    }
}
