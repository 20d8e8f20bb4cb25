/*
 * When played, hands its PolygonCollider2D to the CameraManager as a custom 2D bounding shape.
 * Nothing happens when there is no CameraManager instance or no shape is assigned. Stopping runs
 * only the base behaviour.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    /// <summary> CameraManager에 카메라 경계(ColliderPoly2D) 변경 요청 </summary>
    public class TSCameraBoundingShapeFeedback : TSFeedback
    {
        public PolygonCollider2D BoundingShape;

        protected override void CustomPlayFeedback(Vector3 feedbackPosition, int index, float feedbacksIntensity = 1)
        {
            if (UsingFeedbackPosition)
            {
                feedbackPosition = transform.position;
            }

            if (XStaticBehaiour<CameraManager>.Instance != null)
            {
                if (BoundingShape != null)
                {
                    XStaticBehaiour<CameraManager>.Instance.SetCustomBoundingShape2D(BoundingShape);
                }
            }
        }

        protected override void CustomStopFeedback(Vector3 position, float feedbacksIntensity = 1)
        {
            base.CustomStopFeedback(position, feedbacksIntensity);
        }
    }
}
