/*
 * Listens for the timeline-completed global event. When the timeline named by TimelineName
 * finishes, the linked NPC appears if its own appear conditions pass, after first being moved to
 * AppearPoint when one is set. Registration and removal happen through the XBehaviour global-event
 * overrides.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class NPCSwither : XBehaviour
    {
        public NPC LinkedNPC;
        public Transform AppearPoint;
        public TimeLineNames TimelineName;

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_COMPLETED, OnCompletedTimeline);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_COMPLETED, OnCompletedTimeline);
        }

        private void OnCompletedTimeline(TimeLineNames timeLineName)
        {
            if (TimelineName == timeLineName)
            {
                // Failing conditions leave the NPC in place and hidden.
                if (LinkedNPC.DetermineAppear())
                {
                    if (AppearPoint != null)
                    {
                        LinkedNPC.position = AppearPoint.position;
                    }
                    LinkedNPC.Appear();
                }
            }
        }
    }
}
