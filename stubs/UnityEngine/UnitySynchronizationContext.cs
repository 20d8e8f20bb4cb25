// Stand-in for Unity's UnitySynchronizationContext (Unity engine): the main thread's context, so that a script's
// await resumes on the main thread, in the frame in which its task completes, after the coroutines of Update.
// A Unity frame lasts real time in which background work goes on: while an async method is under way and nothing
// has been posted, a frame waits up to its own length in real time for its continuation.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        private static readonly UnitySynchronizationContext s_Main = new UnitySynchronizationContext();
        private static readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> s_Posted = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();
        private static readonly AutoResetEvent s_PostedSignal = new AutoResetEvent(false);
        private static int s_Operations;

        internal static void Install()
        {
            SetSynchronizationContext(s_Main);
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            s_Posted.Enqueue(Tuple.Create(callback, state));
            s_PostedSignal.Set();
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref s_Operations);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref s_Operations);
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        // Runs what was posted before this frame's turn; what those callbacks post waits for the next frame.
        internal static void ExecuteTasks(float frameSeconds)
        {
            if (s_Posted.IsEmpty && Volatile.Read(ref s_Operations) > 0)
            {
                s_PostedSignal.WaitOne(TimeSpan.FromSeconds(frameSeconds));
            }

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
            Interlocked.Exchange(ref s_Operations, 0);
            Install();
        }
    }
}
