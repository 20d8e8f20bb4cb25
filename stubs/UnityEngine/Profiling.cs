// Stand-in for UnityEngine.Profiling.Profiler (Unity engine): profiler sample markers; nothing is measured.
namespace UnityEngine.Profiling
{
    public sealed class Profiler
    {
        public static void BeginSample(string name)
        {
        }

        public static void EndSample()
        {
        }
    }
}
