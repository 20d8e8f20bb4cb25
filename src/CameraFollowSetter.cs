/*
 * Timeline signal that drives the camera manager. It switches the follow target between two
 * assigned transforms and the player, rebuilds the camera from a custom or default asset, and
 * resets horizontal damping.
 */
using BeldeRen;
using ObmeRix.Data;
using UnityEngine;

namespace ObmeRix
{
    public class CameraFollowSetter : TimelineSignal
    {
        public CameraAsset CustomCameraAsset;

        public Transform Pointer;
        public Transform BossPointer;

        public override void AutoNaming()
        {
        }

        /// <summary>
        /// An unassigned Pointer leaves the current follow target unchanged, and
        /// SetCameraFollowBoss below treats BossPointer the same way.
        /// </summary>
        public void SetCameraFollowTarget()
        {
            if (Pointer != null)
            {
                CameraManager.Instance.Controller.CameraFollow.SetFollowTarget(Pointer);
            }
        }

        public void SetCameraFollowBoss()
        {
            if (BossPointer != null)
            {
                CameraManager.Instance.Controller.CameraFollow.SetFollowTarget(BossPointer);
            }
        }

        public void ResetCameraFollowTarget()
        {
            CameraManager.Instance.Controller.CameraFollow.SetFollowPlayer();
        }

        /// <summary>
        /// Passes CustomCameraAsset as assigned, while SetupDefaultCamera calls the overload that
        /// takes no argument.
        /// </summary>
        public void SetupCustomCamera()
        {
            CameraManager.Instance.Setup(CustomCameraAsset);
        }

        public void SetupDefaultCamera()
        {
            CameraManager.Instance.Setup();
        }

        public void ResetXDamping()
        {
            CameraManager.Instance.Controller.ResetXDamping();
        }
    }
}
