/*
 * Clears the owner's current target on every tick this action runs, and does nothing when there is
 * no owner. It has no enter or exit logic, so the reset repeats for as long as the state stays
 * active.
 */
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIActionResetTarget : AIAction
    {
        //---------------------------------------------------------------------
        // AIActionResetTarget
        //---------------------------------------------------------------------

        //---------------------------------------------------------------------
        // Unity Message
        //---------------------------------------------------------------------

        public override void AutoNaming()
        {
        }

        public override void PerformAction()
        {
            if (Owner != null)
            {
                Owner.ResetTarget();
            }
        }
    }
}
