// Stand-in for UnityEngine.Random (Unity engine): a seedable random number source. Range(int, int) excludes
// max, Range(float, float) includes both ends, as in Unity. Seeded from the clock until InitState is called.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        public static float value => (float)s_Random.NextDouble();

        public static float Range(float minInclusive, float maxInclusive)
        {
            double t = s_Random.Next(0, int.MaxValue) / (double)(int.MaxValue - 1);
            return (float)(minInclusive + (maxInclusive - minInclusive) * Math.Min(1.0, t));
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            if (minInclusive < maxExclusive)
            {
                return s_Random.Next(minInclusive, maxExclusive);
            }
            // Reversed bounds give a value in (max, min], as Unity does.
            return minInclusive - s_Random.Next(0, minInclusive - maxExclusive);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_Random.NextDouble() * Math.PI * 2.0;
                double radius = Math.Sqrt(s_Random.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }
    }
}
