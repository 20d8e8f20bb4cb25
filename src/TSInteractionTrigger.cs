/*
 * A component that only stores an InteractionTriggerTypes value.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class TSInteractionTrigger : XBehaviour
    {
        public InteractionTriggerTypes TriggerType;
    }
}
