/*
 * When played, calls Shake on the TSCinemachineImpulseSource in Source. AutoGetComponents fills
 * Source from this object or its children, and play does nothing while Source is null.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    /// <summary>
    /// 카메라 흔들림 피드백
    /// </summary>
    public class TSCameraShakeFeedback : TSFeedback
    {
        public TSCinemachineImpulseSource Source;

        public override void AutoGetComponents()
        {
            Source = GetComponentInChildren<TSCinemachineImpulseSource>();
        }

        protected override void CustomPlayFeedback(Vector3 feedbackPosition, int index, float feedbacksIntensity = 1)
        {
            if (UsingFeedbackPosition)
            {
                feedbackPosition = transform.position;
            }

            Source?.Shake();
        }

        protected override void CustomStopFeedback(Vector3 position, float feedbacksIntensity = 1)
        {
            base.CustomStopFeedback(position, feedbacksIntensity);
        }
    }
}
