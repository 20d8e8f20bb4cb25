// Stand-in for Cinemachine.CinemachineComponentBase (Cinemachine package): a pipeline component of a virtual
// camera (Body, Aim or Noise stage). It lives on the camera's "cm" child and changes the state in its stage.
using UnityEngine;

namespace Cinemachine
{
    public abstract class CinemachineComponentBase : MonoBehaviour
    {
        /// <summary>The virtual camera this component belongs to.</summary>
        public CinemachineVirtualCameraBase VirtualCamera
        {
            get { return GetComponentInParent<CinemachineVirtualCameraBase>(); }
        }

        public Transform FollowTarget
        {
            get
            {
                CinemachineVirtualCameraBase vcam = VirtualCamera;
                return vcam != null ? vcam.Follow : null;
            }
        }

        public abstract CinemachineCore.Stage Stage { get; }

        public abstract void MutateCameraState(ref CameraState curState, float deltaTime);
    }
}
