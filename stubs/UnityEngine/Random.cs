// Stand-in for UnityEngine.Random (Unity engine): a random number source seeded from the clock.
// Range(float, float) includes both ends, as in Unity.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            double t = s_Random.Next(0, int.MaxValue) / (double)(int.MaxValue - 1);
            return (float)(minInclusive + (maxInclusive - minInclusive) * Math.Min(1.0, t));
        }
    }
}
