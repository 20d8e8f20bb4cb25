using BeldeRen;
using NUnit.Framework;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// An XBehaviour receives the global events it registers in RegisterGlobalEvent (at Start)
    /// and no longer once it is destroyed (UnregisterGlobalEvent).
    /// </summary>
    public class GlobalEventTests : GameTest
    {
        /// <summary>
        /// Wires a CinematicObject to an Animator and one timeline name, then sends
        /// TIMELINE_COMPLETED for that timeline twice: once while the object lives and once after
        /// it is destroyed. The animator's current state shows whether each send reached it.
        /// </summary>
        [Test]
        public void TimelineCompletedReachesCinematicObjectUntilItIsDestroyed()
        {
            Animator animator = new GameObject("Gate").AddComponent<Animator>();
            CinematicObject cinematic = new GameObject("CinematicObject").AddComponent<CinematicObject>();
            cinematic.Animator = animator;
            cinematic.TimelineName = TimeLineNames.RahmanKillsMariam;
            // This frame runs Start, where the object registers for the event; a send before it
            // would find no listener.
            Engine.Frame();

            GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_COMPLETED, TimeLineNames.RahmanKillsMariam);
            Engine.Frame();
            Assert.IsTrue(animator.GetCurrentAnimatorStateInfo(0).IsName("Completed"));

            // Idle is set first, so if a handler were still registered it would show by moving the
            // animator to Completed again.
            animator.Play("Idle");
            Object.Destroy(cinematic.gameObject);
            // Destroy takes effect at the end of the frame, so a frame must pass before the second
            // send.
            Engine.Frame();

            GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_COMPLETED, TimeLineNames.RahmanKillsMariam);
            Engine.Frame();
            Assert.IsTrue(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        }
    }
}
