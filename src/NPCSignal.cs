/*
 * Timeline signal that keeps an NPC hidden from load until the timeline makes it appear,
 * optionally at a target point, and can hide it again.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class NPCSignal : TimelineSignal
    {
        public NPC NPC;
        public bool SetPositionOfTargetPositionOnAppear = false;
        public Transform TargetPoint;

        /// <summary>
        /// Deactivating at load means the NPC shows only once Appear is signalled.
        /// </summary>
        protected void Awake()
        {
            if (this.NPC != null)
            {
                this.NPC.Deactivate();
            }
        }

        public override void AutoNaming()
        {
        }

        public void Appear()
        {
            if (this.NPC != null)
            {
                // The move happens before ForceAppear, so the NPC shows up already at TargetPoint,
                // and with no point set it appears at its current position.
                if (SetPositionOfTargetPositionOnAppear && TargetPoint != null)
                {
                    this.NPC.position = TargetPoint.position;
                }
                this.NPC.ForceAppear();
            }
        }

        public void Disappear()
        {
            if (this.NPC != null)
            {
                this.NPC.Deactivate();
            }
        }
    }
}
