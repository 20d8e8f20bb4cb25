/*
 * When played, switches the camera's follow target: to the player when FollowPlayer is set,
 * otherwise to FollowPoint. It does nothing without a CameraManager instance. Stopping runs only
 * the base behaviour.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    /// <summary> CameraManager에 카메라 대상 변경 요청 </summary>
    public class TSCameraFollowFeedback : TSFeedback
    {
        public bool FollowPlayer;
        public Transform FollowPoint;

        protected override void CustomPlayFeedback(Vector3 feedbackPosition, int index, float feedbacksIntensity = 1)
        {
            if (XStaticBehaiour<CameraManager>.Instance != null)
            {
                if (FollowPlayer)
                {
                    XStaticBehaiour<CameraManager>.Instance.Controller.CameraFollow.SetFollowPlayer();
                }
                else
                {
                    // FollowPoint is read only when FollowPlayer is false.
                    XStaticBehaiour<CameraManager>.Instance.Controller.CameraFollow.SetFollowTarget(FollowPoint);
                }
            }
        }

        protected override void CustomStopFeedback(Vector3 position, float feedbacksIntensity = 1)
        {
            base.CustomStopFeedback(position, feedbacksIntensity);
        }
    }
}
