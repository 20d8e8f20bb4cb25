// Stand-in for Cinemachine.CinemachineBlendDefinition (Cinemachine package): how the brain blends from the
// old live camera to a new one: its length in seconds, on Cinemachine's default EaseInOut curve.
using System;

namespace Cinemachine
{
    [Serializable]
    public struct CinemachineBlendDefinition
    {
        public float m_Time;

        public float BlendTime
        {
            get { return m_Time; }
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
            return t * t * (3f - 2f * t);
        }
    }
}
