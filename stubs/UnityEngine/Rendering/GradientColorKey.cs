// Stand-in for UnityEngine.GradientColorKey (Unity engine): a colour at a time (0..1) of a Gradient.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }
}
