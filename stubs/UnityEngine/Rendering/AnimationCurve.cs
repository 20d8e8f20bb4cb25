// Stand-in for UnityEngine.AnimationCurve (Unity engine): keys sorted by time (read from the game's data);
// Evaluate runs the cubic Hermite segment between the two keys around the time with their out/in tangents (zero
// tangents ease in and out, an infinite tangent holds the value), and clamps, loops or ping-pongs outside the
// keys by the wrap modes.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField]
        private Keyframe[] m_Curve = new Keyframe[0];
        [SerializeField]
        private WrapMode m_PreInfinity = WrapMode.ClampForever;
        [SerializeField]
        private WrapMode m_PostInfinity = WrapMode.ClampForever;

        public AnimationCurve()
        {
        }

        public int length
        {
            get { return m_Curve.Length; }
        }

        public float Evaluate(float time)
        {
            int count = m_Curve.Length;
            if (count == 0)
            {
                return 0f;
            }
            if (count == 1)
            {
                return m_Curve[0].value;
            }
            float start = m_Curve[0].time;
            float end = m_Curve[count - 1].time;
            float span = end - start;
            if (time < start)
            {
                time = Wrap(time, start, span, m_PreInfinity);
            }
            else if (time > end)
            {
                time = Wrap(time, start, span, m_PostInfinity);
            }
            if (time <= start)
            {
                return m_Curve[0].value;
            }
            if (time >= end)
            {
                return m_Curve[count - 1].value;
            }
            int next = 1;
            while (next < count - 1 && m_Curve[next].time < time)
            {
                next++;
            }
            return Hermite(m_Curve[next - 1], m_Curve[next], time);
        }

        private static float Wrap(float time, float start, float span, WrapMode mode)
        {
            if (span <= 0f)
            {
                return start;
            }
            if (mode == WrapMode.Loop)
            {
                float offset = (time - start) % span;
                return start + (offset < 0f ? offset + span : offset);
            }
            if (mode == WrapMode.PingPong)
            {
                float offset = (time - start) % (span * 2f);
                if (offset < 0f)
                {
                    offset += span * 2f;
                }
                return start + (offset <= span ? offset : span * 2f - offset);
            }
            return time;
        }

        private static float Hermite(Keyframe from, Keyframe to, float time)
        {
            float dt = to.time - from.time;
            if (dt <= 0f)
            {
                return to.value;
            }
            if (float.IsInfinity(from.outTangent) || float.IsInfinity(to.inTangent))
            {
                return from.value;
            }
            float t = (time - from.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            return h00 * from.value + h10 * dt * from.outTangent + h01 * to.value + h11 * dt * to.inTangent;
        }
    }
}
