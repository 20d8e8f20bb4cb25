// Stand-in for Unity's coroutine types (Unity engine): YieldInstruction, Coroutine, WaitForSeconds,
// WaitForSecondsRealtime, WaitForEndOfFrame, WaitForFixedUpdate, CustomYieldInstruction, WaitUntil,
// AsyncOperation; plus the scheduler that Engine.Frame drives (internal class Coroutines).
// A routine runs at once to its first yield; then: null / unknown values resume next frame after Update,
// WaitForSeconds after that much scaled time (Time.time), a CustomYieldInstruction (WaitUntil,
// WaitForSecondsRealtime) suspends and is checked each later frame after Update until keepWaiting is false,
// WaitForFixedUpdate after the next physics step, WaitForEndOfFrame after OnGUI, a Coroutine when it ends,
// an AsyncOperation when done, a nested IEnumerator runs inside the caller. Deactivating or destroying the owner stops it;
// disabling the owner does not, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
        internal Coroutines.WaitKind m_Kind;
        internal int m_Frame;
        internal double m_Until;
        internal AsyncOperation m_Operation;
        internal CustomYieldInstruction m_Instruction;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            m_Predicate = predicate;
        }

        public override bool keepWaiting => !m_Predicate();
    }

    // Counts unscaled time; in this stand-in, real time is the time the frame driver has advanced.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double m_WaitUntil = -1.0;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0.0)
                {
                    m_WaitUntil = Time.RealtimeAsDouble + waitTime;
                }
                bool waiting = Time.RealtimeAsDouble < m_WaitUntil;
                if (!waiting)
                {
                    m_WaitUntil = -1.0;
                }
                return waiting;
            }
        }
    }

    /// <summary>
    /// Only isDone exists here; Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal void Complete()
        {
            isDone = true;
        }
    }

    internal static class Coroutines
    {
        internal enum WaitKind
        {
            None,
            NextFrame,
            Seconds,
            Instruction,
            FixedUpdate,
            EndOfFrame,
            Routine,
            Operation,
        }

        private static readonly List<Coroutine> s_Active = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            s_Active.Add(co);
            Step(co);
            return co;
        }

        // Runs the routine until it waits or ends.
        private static void Step(Coroutine co)
        {
            co.m_Kind = WaitKind.None;
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.m_Owner);
                    Finish(co);
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                if (Wait(co, top.Current))
                {
                    return;
                }
            }
        }

        // Sets what the routine waits for; false when it goes on at once.
        private static bool Wait(Coroutine co, object yielded)
        {
            co.m_Frame = Time.frameCount;
            switch (yielded)
            {
                case null:
                    co.m_Kind = WaitKind.NextFrame;
                    return true;
                case WaitForSeconds seconds:
                    co.m_Kind = WaitKind.Seconds;
                    co.m_Until = Time.timeAsDouble + seconds.m_Seconds;
                    return true;
                case WaitForFixedUpdate _:
                    co.m_Kind = WaitKind.FixedUpdate;
                    return true;
                case WaitForEndOfFrame _:
                    co.m_Kind = WaitKind.EndOfFrame;
                    return true;
                case Coroutine other:
                    if (other.m_Done)
                    {
                        return false;
                    }
                    co.m_Kind = WaitKind.Routine;
                    other.m_Waiters.Add(co);
                    return true;
                case AsyncOperation operation:
                    co.m_Kind = WaitKind.Operation;
                    co.m_Operation = operation;
                    return true;
                case CustomYieldInstruction instruction:
                    co.m_Kind = WaitKind.Instruction;
                    co.m_Instruction = instruction;
                    return true;
                case IEnumerator nested:
                    co.m_Stack.Push(nested);
                    return false;
                default:
                    co.m_Kind = WaitKind.NextFrame;
                    return true;
            }
        }

        private static void Finish(Coroutine co)
        {
            if (co.m_Done)
            {
                return;
            }
            co.m_Done = true;
            s_Active.Remove(co);
            Coroutine[] waiters = co.m_Waiters.ToArray();
            co.m_Waiters.Clear();
            foreach (Coroutine waiter in waiters)
            {
                if (!waiter.m_Done && waiter.m_Kind == WaitKind.Routine && OwnerAlive(waiter))
                {
                    Step(waiter);
                }
            }
        }

        private static bool OwnerAlive(Coroutine co)
        {
            MonoBehaviour owner = co.m_Owner;
            return !owner.m_Destroyed && !(owner.m_GameObject is null) && owner.m_GameObject.m_ActiveCached;
        }

        private static void Resume(WaitKind phase)
        {
            foreach (Coroutine co in s_Active.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (!OwnerAlive(co))
                {
                    Stop(co);
                    continue;
                }
                bool ready;
                switch (co.m_Kind)
                {
                    case WaitKind.NextFrame:
                        ready = phase == WaitKind.NextFrame && Time.frameCount > co.m_Frame;
                        break;
                    case WaitKind.Seconds:
                        ready = phase == WaitKind.NextFrame && Time.frameCount > co.m_Frame && Time.timeAsDouble >= co.m_Until;
                        break;
                    case WaitKind.Instruction:
                        ready = phase == WaitKind.NextFrame && Time.frameCount > co.m_Frame && !co.m_Instruction.keepWaiting;
                        break;
                    case WaitKind.Operation:
                        ready = phase == WaitKind.NextFrame && co.m_Operation.isDone;
                        break;
                    case WaitKind.FixedUpdate:
                        ready = phase == WaitKind.FixedUpdate;
                        break;
                    case WaitKind.EndOfFrame:
                        ready = phase == WaitKind.EndOfFrame;
                        break;
                    default:
                        ready = false;
                        break;
                }
                if (ready)
                {
                    Step(co);
                }
            }
        }

        // After Update.
        internal static void ResumeAfterUpdate()
        {
            Resume(WaitKind.NextFrame);
        }

        // After each physics step.
        internal static void ResumeAfterFixedUpdate()
        {
            Resume(WaitKind.FixedUpdate);
        }

        // After OnGUI.
        internal static void ResumeEndOfFrame()
        {
            Resume(WaitKind.EndOfFrame);
        }

        internal static void Stop(Coroutine co)
        {
            Finish(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Active.ToArray())
            {
                if (ReferenceEquals(co.m_Owner, owner))
                {
                    Finish(co);
                }
            }
        }

        internal static void StopAllOn(GameObject go)
        {
            foreach (Coroutine co in s_Active.ToArray())
            {
                if (ReferenceEquals(co.m_Owner.m_GameObject, go))
                {
                    Finish(co);
                }
            }
        }

        internal static void Reset()
        {
            foreach (Coroutine co in s_Active)
            {
                co.m_Done = true;
            }
            s_Active.Clear();
        }
    }
}
