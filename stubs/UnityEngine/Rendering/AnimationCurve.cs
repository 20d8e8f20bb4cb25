// Stand-in for UnityEngine.AnimationCurve (Unity engine): keys sorted by time; Evaluate runs the cubic Hermite
// segment between the two keys around the time with their out/in tangents (so Linear() keys give straight lines,
// zero tangents ease in and out, an infinite tangent holds the value), and clamps, loops or ping-pongs outside the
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

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Curve.Clone(); }
            set
            {
                var sorted = value != null ? (Keyframe[])value.Clone() : new Keyframe[0];
                Array.Sort(sorted, (a, b) => a.time.CompareTo(b.time));
                m_Curve = sorted;
            }
        }

        public int length
        {
            get { return m_Curve.Length; }
        }

        public Keyframe this[int index]
        {
            get { return m_Curve[index]; }
        }

        public WrapMode preWrapMode
        {
            get { return m_PreInfinity; }
            set { m_PreInfinity = value; }
        }

        public WrapMode postWrapMode
        {
            get { return m_PostInfinity; }
            set { m_PostInfinity = value; }
        }

        // Index of the new key, or -1 when a key already sits at that time.
        public int AddKey(Keyframe key)
        {
            foreach (Keyframe existing in m_Curve)
            {
                if (existing.time == key.time)
                {
                    return -1;
                }
            }
            var list = new System.Collections.Generic.List<Keyframe>(m_Curve) { key };
            keys = list.ToArray();
            return Array.FindIndex(m_Curve, k => k.time == key.time);
        }

        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }

        public int MoveKey(int index, Keyframe key)
        {
            RemoveKey(index);
            int added = AddKey(key);
            return added >= 0 ? added : index;
        }

        public void RemoveKey(int index)
        {
            var list = new System.Collections.Generic.List<Keyframe>(m_Curve);
            list.RemoveAt(index);
            m_Curve = list.ToArray();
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

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return Linear(timeStart, value, timeEnd, value);
        }
    }
}
