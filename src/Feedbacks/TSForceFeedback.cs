/*
 * Launches a 2D rigidbody in a random direction: on play it turns simulation on, clears the
 * velocity so earlier motion does not add to the push, and applies a force whose angle and
 * strength are each rolled between their min and max fields.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    public class TSForceFeedback : TSFeedback
    {
        public Rigidbody2D Body;

        [Range(0, 180)]
        public float MinAngle;

        [Range(0, 180)]
        public float MaxAngle;

        public float MinForcePower;
        public float MaxForcePower;

        protected override void CustomPlayFeedback(Vector3 position, int index, float feedbacksIntensity = 1)
        {
            if (Body != null)
            {
                Body.simulated = true;
                Body.velocity = Vector2.zero;

                float angle = TSRandomEx.Range(MinAngle, MaxAngle);
                float force = TSRandomEx.Range(MinForcePower, MaxForcePower);

                Body.AddForce(angle.ToVector3() * force);
            }
        }

        protected override void CustomStopFeedback(Vector3 position, float feedbacksIntensity = 1)
        {
            base.CustomStopFeedback(position, feedbacksIntensity);
        }
    }
}
