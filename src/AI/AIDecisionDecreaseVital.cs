/*
 * Decides true once the owner's life or resource rate has fallen to DecisionVitalRate or below,
 * with ResourceType choosing which. All four resource types read the same resource rate and
 * maximum. An unlisted type or a zero maximum always decides false.
 */
using UnityEngine;

namespace ObmeRix.AI
{
    public class AIDecisionDecreaseVital : AIDecision
    {
        public VitalResourceTypes ResourceType;

        public float DecisionVitalRate;

        //---------------------------------------------------------------------
        // Unity Message
        //---------------------------------------------------------------------
        public override void AutoNaming()
        {
        }

        //---------------------------------------------------------------------
        // Method
        //---------------------------------------------------------------------
        public override bool Decide(out int index)
        {
            // No transition index is chosen, so callers get -1.
            index = -1;
            return CheckVital();
        }

        private bool CheckVital()
        {
            switch (ResourceType)
            {
                case VitalResourceTypes.Life:
                    // A zero maximum returns false before the rate is read.
                    if (Owner.MyVital.MaxLife == 0)
                    {
                        return false;
                    }

                    // Example: DecisionVitalRate 0.3 decides true at a LifeRate of 0.3 or any
                    // lower value, on every call while that holds.
                    if (Owner.MyVital.LifeRate <= DecisionVitalRate)
                    {
                        return true;
                    }
                    break;

                case VitalResourceTypes.Resource1:
                case VitalResourceTypes.Resource2:
                case VitalResourceTypes.Resource3:
                case VitalResourceTypes.Resource4:
                    if (Owner.MyVital.MaxResource == 0)
                    {
                        return false;
                    }

                    if (Owner.MyVital.ResourceRate <= DecisionVitalRate)
                    {
                        return true;
                    }
                    break;

                default:
                    return false;
            }
            return false;
        }
    }
}
