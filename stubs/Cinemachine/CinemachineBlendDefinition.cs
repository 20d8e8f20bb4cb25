// Stand-in for Cinemachine.CinemachineBlendDefinition (Cinemachine package): how the brain blends from the
// old live camera to a new one: the curve style and its length in seconds.
using System;

namespace Cinemachine
{
    [Serializable]
    public struct CinemachineBlendDefinition
    {
        public enum Style
        {
            Cut,
            EaseInOut,
            EaseIn,
            EaseOut,
            HardIn,
            HardOut,
            Linear,
        }

        public Style m_Style;
        public float m_Time;

        public CinemachineBlendDefinition(Style style, float time)
        {
            m_Style = style;
            m_Time = time;
        }

        /// <summary>The blend length; 0 for a cut.</summary>
        public float BlendTime
        {
            get { return m_Style == Style.Cut ? 0f : m_Time; }
        }

        /// <summary>Weight of the new camera at ratio t (0..1) of the blend.</summary>
        internal float Evaluate(float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (m_Style)
            {
                case Style.Cut:
                    return 1f;
                case Style.EaseIn:
                    return t * t;
                case Style.EaseOut:
                    return 1f - (1f - t) * (1f - t);
                case Style.HardIn:
                    return t * t * t;
                case Style.HardOut:
                    return 1f - (1f - t) * (1f - t) * (1f - t);
                case Style.Linear:
                    return t;
                case Style.EaseInOut:
                default:
                    return t * t * (3f - 2f * t);
            }
        }
    }
}
