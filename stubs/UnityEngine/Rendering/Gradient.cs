// Stand-in for UnityEngine.Gradient (Unity engine): colour keys and alpha keys over 0..1; Evaluate blends the
// two keys around the time (or, in Fixed mode, takes the next key). A new gradient is opaque white.
using System;

namespace UnityEngine
{
    [Serializable]
    public class Gradient
    {
        [SerializeField]
        private GradientColorKey[] m_ColorKeys =
        {
            new GradientColorKey(Color.white, 0f),
            new GradientColorKey(Color.white, 1f),
        };
        [SerializeField]
        private GradientAlphaKey[] m_AlphaKeys =
        {
            new GradientAlphaKey(1f, 0f),
            new GradientAlphaKey(1f, 1f),
        };
        [SerializeField]
        private GradientMode m_Mode = GradientMode.Blend;

        public Color Evaluate(float time)
        {
            time = Math.Min(Math.Max(time, 0f), 1f);
            Color color = Color.white;
            int count = m_ColorKeys.Length;
            if (count > 0)
            {
                int next;
                float t = Locate(time, count, i => m_ColorKeys[i].time, out next);
                color = next == 0 ? m_ColorKeys[0].color : Color.Lerp(m_ColorKeys[next - 1].color, m_ColorKeys[next].color, t);
            }
            float alpha = 1f;
            count = m_AlphaKeys.Length;
            if (count > 0)
            {
                int next;
                float t = Locate(time, count, i => m_AlphaKeys[i].time, out next);
                alpha = next == 0 ? m_AlphaKeys[0].alpha : m_AlphaKeys[next - 1].alpha + (m_AlphaKeys[next].alpha - m_AlphaKeys[next - 1].alpha) * t;
            }
            return new Color(color.r, color.g, color.b, alpha);
        }

        // The first key at or after time (next), and how far time is from the key before it (0..1). Past the last
        // key, the last key with t = 1. Fixed mode never blends (t = 1).
        private float Locate(float time, int count, Func<int, float> keyTime, out int next)
        {
            for (int i = 0; i < count; i++)
            {
                if (keyTime(i) >= time)
                {
                    next = i;
                    if (i == 0)
                    {
                        return 0f;
                    }
                    if (m_Mode == GradientMode.Fixed)
                    {
                        return 1f;
                    }
                    float span = keyTime(i) - keyTime(i - 1);
                    return span > 0f ? (time - keyTime(i - 1)) / span : 1f;
                }
            }
            next = count - 1;
            return next == 0 ? 0f : 1f;
        }
    }
}
