// Stand-in for Unity's UnitySynchronizationContext (Unity engine): the main thread's context, so that a script's
// await resumes on the main thread, in the first frame after its task completes, after the coroutines of Update.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        private static readonly UnitySynchronizationContext s_Main = new UnitySynchronizationContext();
        private static readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> s_Posted = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

        internal static void Install()
        {
            SetSynchronizationContext(s_Main);
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            s_Posted.Enqueue(Tuple.Create(callback, state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        // Runs what was posted before this frame's turn; what those callbacks post waits for the next frame.
        internal static void ExecuteTasks()
        {
            int count = s_Posted.Count;
            while (count-- > 0 && s_Posted.TryDequeue(out Tuple<SendOrPostCallback, object> posted))
            {
                try
                {
                    posted.Item1(posted.Item2);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void Reset()
        {
            while (s_Posted.TryDequeue(out _))
            {
            }
            Install();
        }
    }
}
